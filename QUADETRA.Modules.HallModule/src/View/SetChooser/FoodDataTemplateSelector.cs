/*
 * Chooses how each food in a set is displayed by looking up one of three named DataTemplates in
 * the resources of the nearest UserControl above the item container.
 */
using System.Windows;
using System.Windows.Controls;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Tool.Extension;

namespace WpfClient.Modules.HallModule.View.SetChooser
{
    public class FoodDataTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Found from the first container seen and reused for every later item.
        /// </summary>
        private UserControl ownerUserControl;
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (ownerUserControl == null)
            {
                ownerUserControl = container.FindVisualAncestor<UserControl>();

            }

            if (ownerUserControl != null)
            {
                // A food with no parent set part, or whose part is fixed, uses FixedDataTemplate;
                // otherwise an AvaliableCount of 1 picks ChooseOneDataTemplate and, for example, 3
                // picks ChooseManyDataTemplate.
                var setPart = (item as FoodBriefInfo).Parent;
                if (setPart != null && !setPart.IsFixed)
                {
                    var templateName = setPart.AvaliableCount == 1 ? "ChooseOneDataTemplate" : "ChooseManyDataTemplate";
                    return FindDataTemplate(templateName);
                }

                return FindDataTemplate("FixedDataTemplate");
            }

            return base.SelectTemplate(item, container);
        }

        private DataTemplate FindDataTemplate(string name)
        {
            if (ownerUserControl != null)
            {
                // Yields null if the resource is absent or is not a DataTemplate.
                return ownerUserControl.Resources[name] as DataTemplate;
            }

            return null;
        }
    }
}
