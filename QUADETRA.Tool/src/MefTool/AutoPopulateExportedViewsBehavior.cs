/*
 * Adds MEF-exported views to the Prism region this behavior is attached to: it imports all exports
 * with IViewRegionRegistration metadata and adds those whose RegionName equals the region's name.
 * It runs both on attach and whenever MEF satisfies or recomposes its imports, so views exported
 * later also reach the region.
 */
using System;
using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.Regions;

namespace LorveZo.Tool.MefTool
{
    /// <summary>
    /// 自动将已导出的视图添加到所属区域
    /// </summary>
    [Export(typeof(AutoPopulateExportedViewsBehavior))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class AutoPopulateExportedViewsBehavior : RegionBehavior, IPartImportsSatisfiedNotification
    {
        [ImportMany(AllowRecomposition = true)]
        public Lazy<object, IViewRegionRegistration>[] RegisteredViews { get; set; }

        protected override void OnAttach()
        {
            AddRegisteredViews();
        }

        public void OnImportsSatisfied()
        {
            AddRegisteredViews();
        }

        private void AddRegisteredViews()
        {
            if (this.Region == null)
            {
                return;
            }
            foreach (var registration in this.RegisteredViews)
            {
                if (registration.Metadata.RegionName != this.Region.Name)
                {
                    continue;
                }
                var view = registration.Value;
                // This check stops a view from being added twice when attach, import satisfaction
                // or recomposition run the loop again.
                if (!this.Region.Views.Contains(view))
                {
                    this.Region.Add(view);
                }
            }
        }
    }
}
