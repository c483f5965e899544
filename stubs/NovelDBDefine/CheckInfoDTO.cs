// Stand-in for the workstation host: the examination part of a registration (organ, operating doctor).
namespace NovelDBDefine.DTO.Basic
{
    public class CheckInfoDTO
    {
        public string OrganName { get; set; }
        public string OperateDoctorName { get; set; }
    }
}
