using DtoMapDtoModel;
using LorveZo.DataTransportObject.HandOver;
using Xunit;

namespace QUADETRA.Tests.DtoMapDtoModel
{
    public class DtoAndViewModelMapperTests
    {
        /// <summary>
        /// The hand-over outline the way the hand-over module maps it: the reply DTO is mapped onto
        /// the bound view model, then the cash to hand over is read through Body.Survey.Items.Cash.
        /// </summary>
        [Fact]
        public void MapDTOToViewModel_CopiesHandOverOutLineWithNestedSurvey()
        {
            var dto = new RespondHandOverOutLineDTO
            {
                CashierName = "张三",
                StartTime = "2024-05-01 09:00",
                Body = new HandOverBodyDTO
                {
                    Survey = new HandOverSurveyDTO
                    {
                        Name = "交班提要",
                        Items = new HandOverItemDTO
                        {
                            Cash = new RespondHandOverElementDTO { Name = "现金", ElementValue = "350" },
                            Total = new RespondHandOverElementDTO { Name = "营业合计", ElementValue = "1280.5" }
                        }
                    }
                }
            };
            var vm = new RespondHandOverOutLineDTOViewModel();

            DtoAndViewModelMapper.MapDTOToViewModel(vm, dto);

            Assert.Equal("张三", vm.CashierName);
            Assert.Equal("2024-05-01 09:00", vm.StartTime);
            Assert.Equal("交班提要", vm.Body.Survey.Name);
            Assert.Equal("350", vm.Body.Survey.Items.Cash.ElementValue);
            Assert.Equal("营业合计", vm.Body.Survey.Items.Total.Name);
            Assert.Equal("1280.5", vm.Body.Survey.Items.Total.ElementValue);
        }
    }
}
