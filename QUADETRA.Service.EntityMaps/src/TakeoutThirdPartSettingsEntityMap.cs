/*
 * Maps TakeoutThirdPartSettingsEntity to the takeout_third_part_settings table, registering six
 * properties with default conventions.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    /// <summary>
    /// 外卖第三方设定.
    /// </summary>
    public class TakeoutThirdPartSettingsEntityMap : EntityTypeConfiguration<TakeoutThirdPartSettingsEntity>
    {
        public TakeoutThirdPartSettingsEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.Restaurant_id);
            Property(x => x.Tp_restaurant_id);
            Property(x => x.Consumer_key);
            Property(x => x.Consumer_secret);
            // UpdateTime has no underscore, unlike the names beside it; with default mapping, the
            // column name follows the property name as written.
            Property(x => x.UpdateTime);

            ToTable("takeout_third_part_settings");
        }
    }
}
