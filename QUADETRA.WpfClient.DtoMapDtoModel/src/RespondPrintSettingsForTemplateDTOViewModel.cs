/*
 * Holds a print template together with the tags it may use. Tags and CommonTags are string lists,
 * BindingTags and BindingCommonTags are single strings, and the Is_ options are also stored as
 * strings. Each setter raises a change event with its property name. The constructor creates only
 * ViewTag, so both lists and all the strings start null.
 */
using System.Collections.Generic;

namespace DtoMapDtoModel
{
    public class RespondPrintSettingsForTemplateDTOViewModel : NotifyObject
    {
        public RespondPrintSettingsForTemplateDTOViewModel()
        {
            this.ViewTag=new DynamicViewModel();

        }
        private object viewtag;
        public object ViewTag
        {
            get { return this.viewtag; }
            set { this.viewtag = value; RaisePropertyChangedEvent("ViewTag"); }
        }
        /// <summary>
        /// Tags and CommonTags are List instances, so edits to their contents raise no
        /// notification; only assigning a new list through the setter does.
        /// </summary>
        private List<string> tags;
        public List<string> Tags
        {
            get { return this.tags; }
            set { this.tags = value; RaisePropertyChangedEvent("Tags"); }
        }
        private List<string> commontags;
        public List<string> CommonTags
        {
            get { return this.commontags; }
            set { this.commontags = value; RaisePropertyChangedEvent("CommonTags"); }
        }
        private string template;
        public string Template
        {
            get { return this.template; }
            set { this.template = value; RaisePropertyChangedEvent("Template"); }
        }
        /// <summary>
        /// The Is_ options are strings rather than bools, so no true/false conversion or check
        /// happens here; the exact text assigned is what is stored.
        /// </summary>
        private string is_package;
        public string Is_Package
        {
            get { return this.is_package; }
            set { this.is_package = value; RaisePropertyChangedEvent("Is_Package"); }
        }
        private string is_remark;
        public string Is_Remark
        {
            get { return this.is_remark; }
            set { this.is_remark = value; RaisePropertyChangedEvent("Is_Remark"); }
        }
        private string is_subtotal;
        public string Is_Subtotal
        {
            get { return this.is_subtotal; }
            set { this.is_subtotal = value; RaisePropertyChangedEvent("Is_Subtotal"); }
        }
        private string is_del;
        public string Is_Del
        {
            get { return this.is_del; }
            set { this.is_del = value; RaisePropertyChangedEvent("Is_Del"); }
        }
        private string is_showprivilegename;
        public string Is_ShowPrivilegeName
        {
            get { return this.is_showprivilegename; }
            set { this.is_showprivilegename = value; RaisePropertyChangedEvent("Is_ShowPrivilegeName"); }
        }
        /// <summary>
        /// Nothing in this class keeps BindingTags in step with Tags, or BindingCommonTags in step
        /// with CommonTags; each is set on its own.
        /// </summary>
        private string bindingtags;
        public string BindingTags
        {
            get { return this.bindingtags; }
            set { this.bindingtags = value; RaisePropertyChangedEvent("BindingTags"); }
        }
        private string bindingcommontags;
        public string BindingCommonTags
        {
            get { return this.bindingcommontags; }
            set { this.bindingcommontags = value; RaisePropertyChangedEvent("BindingCommonTags"); }
        }
    }
}
