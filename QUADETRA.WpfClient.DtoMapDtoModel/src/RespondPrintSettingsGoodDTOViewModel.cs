/*
 * Groups one goods category with the goods under it for print settings, as a single CGoodsCategory
 * object and a CGood list. Both are created in the constructor, so neither starts null.
 */
using System.Collections.Generic;

namespace DtoMapDtoModel
{
    public class RespondPrintSettingsGoodDTOViewModel : NotifyObject
    {
        public RespondPrintSettingsGoodDTOViewModel()
        {
            this.ViewTag=new DynamicViewModel();
            this.cgoodscategory = new RespondPrintSettingsCGoodsCategoryDTOViewModel();
            this.cgood = new List<RespondPrintSettingsCGoodDTOViewModel>();
        }
        private object viewtag;
        public object ViewTag
        {
            get { return this.viewtag; }
            set { this.viewtag = value; RaisePropertyChangedEvent("ViewTag"); }
        }
        private RespondPrintSettingsCGoodsCategoryDTOViewModel cgoodscategory;
        public RespondPrintSettingsCGoodsCategoryDTOViewModel CGoodsCategory
        {
            get { return this.cgoodscategory; }
            set { this.cgoodscategory = value; RaisePropertyChangedEvent("CGoodsCategory"); }
        }
        /// <summary>
        /// CGood is a List, so adding goods raises no notification. Each item's CategoryId is not
        /// checked against CGoodsCategory.Id here.
        /// </summary>
        private List<RespondPrintSettingsCGoodDTOViewModel> cgood;
        public List<RespondPrintSettingsCGoodDTOViewModel> CGood
        {
            get { return this.cgood; }
            set { this.cgood = value; RaisePropertyChangedEvent("CGood"); }
        }
    }
}
