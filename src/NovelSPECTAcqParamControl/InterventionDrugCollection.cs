/*
 * An observable list of intervention drug rows. Its insert helper goes through InsertItem, so
 * bound views get a collection-changed notice for the new row.
 */
namespace NovelSPECTAcqParamControl
{
    public class InterventionDrugCollection : System.Collections.ObjectModel.ObservableCollection<InterventionDrugItem>
    {
        /// <summary>
        /// 添加组
        /// </summary>
        /// <param name="interventionDrugItem"></param>
        public void InsertInterventionDrug(int index, InterventionDrugItem interventionDrugItem)
        {
            // InsertItem throws ArgumentOutOfRangeException when index is below zero or above
            // Count, so an index equal to Count appends.
            this.InsertItem(index, interventionDrugItem);
        }
    }
}
