// Stand-in for the workstation host: the patient registration record from the database.
using NovelDBDefine.DTO.Basic;

namespace NovelDBDefine.DTO.Scan
{
    public class RegisterDTO
    {
        public CheckInfoDTO CheckInfo { get; set; }
    }
}
