/*
 * Turns a chooseable food set DTO into the client food set model through AutoMapper maps
 * registered once in the static constructor. Mapping a part flags it fixed, checks all children of
 * fixed parts and links every child to its part. The set's parts are then reordered, and any
 * failure is logged and yields null.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using AutoMapper;
using LorveZo.DataTransportObject.GoodsModel;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Tool.TraceManager;

namespace WpfClient.Modules.HallModule.ViewModel.SetChooser.Model {
    public static class FoodSetConveter {
        static FoodSetConveter() {
            Mapper.CreateMap<FoodBriefInfoDto, FoodBriefInfo>();
            Mapper.CreateMap<FoodSetPartDto, FoodSetPart>()
                .AfterMap((d, v) => {
                    // Only an exact "fixed" type marks a part fixed; null or other values leave it
                    // optional.
                    v.IsFixed = d.Type == "fixed";
                    if (v.IsFixed) {
                        //固定搭配的套餐，全部算作选中
                        foreach (var child in v.Children) {
                            // A positive count is saved and written back after checking, so
                            // checking cannot replace it.
                            var tempCount = child.Count;
                            child.IsChecked = true;
                            if (tempCount > 0) {
                                child.Count = tempCount;
                            }
                        }
                    }
                    foreach (var child in v.Children) {
                        child.Parent = v;
                    }
                });
            Mapper.CreateMap<ChooseableFoodSetDto, ChooseableFoodSet>();
        }

        public static ChooseableFoodSet ToFoodSet(this ChooseableFoodSetDto dto) {
            if (dto == null)
                return null;
            try {
                var set = Mapper.Map<ChooseableFoodSet>(dto);
                // Sorting on the bool puts non-fixed parts before fixed ones, keeping their order
                // within each group.
                set.Children = new ObservableCollection<FoodSetPart>(set.Children.OrderBy(p => p.IsFixed));
                return set;
            }
            catch (Exception e) {
                SysLogsManager.Instance.AddError(e, "ToFoodSet", "");
                return null;
            }
        }
    }
}
