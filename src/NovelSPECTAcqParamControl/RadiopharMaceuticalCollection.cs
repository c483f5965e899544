/*
 * An observable list of radiopharmaceutical rows. Inserting through InsertItem raises the
 * collection-changed notice that bound views depend on to show the new row.
 */
namespace NovelSPECTAcqParamControl
{
    public class RadiopharMaceuticalCollection : System.Collections.ObjectModel.ObservableCollection<RadiopharMaceuticalItem>
    {
        /// <summary>
        /// 添加组
        /// </summary>
        /// <param name="radiopharMaceuticalItem"></param>
        public void InsertRadiopharMaceutical(int index, RadiopharMaceuticalItem radiopharMaceuticalItem)
        {
            // Like any Collection insert, an index below zero or above Count throws, and an index
            // equal to Count adds at the end.
            this.InsertItem(index, radiopharMaceuticalItem);
        }
    }
}
