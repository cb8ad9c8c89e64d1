/*
 * Checks the SQL fragments that ConditionBuilder and UpdateBuilder make from expression trees. The
 * update builder is seeded with the condition's argument list, so its placeholders continue from
 * the condition's last index, and a single argument list serves both fragments.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;
using Xunit;

namespace QUADETRA.Tests.ServiceCore
{
    /// <summary>
    /// EFExtensions.Update builds "UPDATE t SET {updater} WHERE {condition}" from two expressions; the
    /// condition's values come first in the parameter list and the updater's numbering continues after them.
    /// </summary>
    public class EFExtensionsSqlTests
    {
        [Fact]
        public void UpdateSqlNumbersConditionValuesBeforeUpdaterValues()
        {
            // goodsId and number are captured locals rather than constants, so the builders must
            // read them from the closure. number is used twice, so it appears twice in the
            // arguments.
            int goodsId = 7, number = 3;
            Expression<Func<GoodsSaleEntity, bool>> where = p => p.Goods_id == goodsId && p.Remain_number >= number;
            Expression<Func<GoodsSaleEntity, GoodsSaleEntity>> updater = p => new GoodsSaleEntity
            {
                Remain_number = p.Remain_number - number,
                Back_num = p.Back_num - 1
            };

            var condition = new ConditionBuilder();
            condition.Build(where.Body);
            var update = new UpdateBuilder(condition.Arguments.ToList());
            update.Build(updater.Body);

            Assert.Equal("((Goods_id = {0}) AND (Remain_number >= {1}))", condition.Condition);
            Assert.Equal("Remain_number=(Remain_number - {2}),Back_num=(Back_num - {3})", update.Content);
            // The condition gives 7 and 3 for {0} and {1}. The updater then gives 3 for {2} and
            // the literal 1 for {3}.
            Assert.Equal(new object[] { 7, 3, 3, 1 }, update.Arguments);

            // A comparison with null becomes IS NULL with no parameter. Building again on the same
            // builder leaves none of the first call's arguments behind.
            Expression<Func<GoodsSaleEntity, bool>> untyped = p => p.Sale_type == null;
            condition.Build(untyped.Body);
            Assert.Equal("(Sale_type IS NULL)", condition.Condition);
            Assert.Empty(condition.Arguments);
        }
    }
}
