/*
 * Edits print templates one page at a time. Setting PageIndex to a value that names an entry of
 * the private template-type enum loads that template from the server into
 * RespondPrintSettingsForTemplateDTOViewModel. The save, default-template and preview commands all
 * work on that same shared object. Save validates the template text and posts it with its flag
 * strings turned back into "1"/"0". Default replaces only the template text, and preview prints
 * the text the server returns. GetTemplateType turns the page index into the type string used by
 * load, save and default, and every server call here is synchronous.
 */
using DtoMapDtoModel;
using LorveZo.Tool.Config;
using LorveZo.Tool.DataTool;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using LorveZo.DataTransportObject.Settings.PrintSettings;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.WpfClient.Transport.ClientService;
using Microsoft.Expression.Interactivity.Core;
using Microsoft.Practices.Prism.Events;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using System.Text.RegularExpressions;

namespace WpfClient.Modules.SettingsModule.ViewModel.PrintSettings
{
    /// <summary>
    /// A MEF export with NonShared creation, so each import gets its own instance and its own
    /// loaded template.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class PrintSettingsByPrintTemplateViewModel : LorveZo.Tool.DataTool.ScViewModelBase
    {
        /// <summary>
        /// 页面索引
        /// </summary>
        private int int_PageIndex;

        /// <summary>
        /// 关闭设置界面命令
        /// </summary>
        public System.Windows.Input.ICommand CloseSettingsCommand { get; set; }

        /// <summary>
        /// 页面类型
        /// </summary>
        private enum EnumCookRoomPrintTemplateType
        { 
            /// <summary>
            /// Members are numbered 0 to 6 in declaration order and PageIndex is cast straight to
            /// this enum, so reordering them changes which template each page index loads; the
            /// member names are sent to the server as type strings.
            /// </summary>
            seat_order,    //桌台订单
            takeaway_order, //外卖订单

            seat_check,     //桌台结账
            takeaway_check, //外卖结账

            seat_kitchen, //桌台厨打
            takeaway_kitchen, //外卖厨打
            tag_print,           //标签
        }
        [ImportingConstructor]
        public PrintSettingsByPrintTemplateViewModel(IEventAggregator eventAggregator)
        {
            // Both objects must exist before PageIndex is set, because setting it runs
            // LoadPrintTemplate, which maps into RespondPrintSettingsForTemplateDTOViewModel.
            RespondPrintSettingsForTemplateDTOViewModel = new RespondPrintSettingsForTemplateDTOViewModel();
            RespondPrintPreviewTemplateDTOViewModel = new RespondPrintPreviewTemplateDTOViewModel();
            // Index 0 is seat_order, so construction performs a synchronous load of that template.
            PageIndex = 0;

            GetDefaultTemplateCommand = new RelayCommand(DoGetDefaultTemplateCommand);
            SaveTemplateCommand = new RelayCommand(DoSaveTemplateCommand);
            PrintPreviewCommand = new RelayCommand(DoPrintPreviewCommand);
            ClosePrintPreviewCommand = new RelayCommand(DoClosePrintPreviewCommand);
            IsShowPrintPreview = Visibility.Collapsed;
            // Saves local config before publishing the message that switches back to the settings
            // view.
            CloseSettingsCommand = new ActionCommand(()=> 
            {
                LorveZo.Tool.Config.ConfigManager.Instance.SaveConfig();
                eventAggregator.GetEvent<WpfClientMessageEvent>().Publish(new WpfClientMessageEventArg(UIShowEnum.ShowSettingsView.ToString()));
            });
        }
        public Visibility IsMainhostVisible
        {
            get
            {
                // Read from SystemValue.IsMainHost on every get and never announced through a
                // change event, so a binding sees the value at the time it reads.
                return SystemValue.IsMainHost ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
        }
        public int PageIndex
        {
            get { return int_PageIndex; }
            set
            {
                int_PageIndex = value;
                RaisePropertyChangedEvent("PageIndex");
                // Enum.IsDefined checks the number against the enum, so 0 to 6 load a template
                // while, for example, 7 or -1 only raise the change event.
                if (Enum.IsDefined(typeof(EnumCookRoomPrintTemplateType), int_PageIndex))
                {
                    LoadPrintTemplate();
                }
            }
        }

        public ICommand GetDefaultTemplateCommand { get; set; }
        public ICommand SaveTemplateCommand { get; set; }
        public ICommand PrintPreviewCommand { get; set; }
        public ICommand ClosePrintPreviewCommand { get; set; }
        public RespondPrintSettingsForTemplateDTOViewModel RespondPrintSettingsForTemplateDTOViewModel { get; set; }
        public RespondPrintPreviewTemplateDTOViewModel RespondPrintPreviewTemplateDTOViewModel { get; set; }
        /// <summary>
        /// 是否显示打印预览
        /// </summary>
        private Visibility _isShowPrintPreview;
        public Visibility IsShowPrintPreview
        {
            get { return _isShowPrintPreview; }
            set { _isShowPrintPreview = value; RaisePropertyChangedEvent("IsShowPrintPreview"); }
        }

        private void DoClosePrintPreviewCommand()
        {
            IsShowPrintPreview = Visibility.Collapsed;
        }

        private void DoPrintPreviewCommand()
        {
            // The index is cast without a range check, and an undefined value such as 7 turns into
            // the string "7"; the type is the plain enum name and does not pass through
            // GetTemplateType.
            EnumCookRoomPrintTemplateType type = (EnumCookRoomPrintTemplateType)int_PageIndex;
            RequestPrintPreviewDTO requestDto = new RequestPrintPreviewDTO
            {
                Template = RespondPrintSettingsForTemplateDTOViewModel.Template,
                Type = type.ToString()
            };
            string requestJsonString = SingleJsonConvertHelper.Instance.ConvertToString(requestDto);
            //获取     
            JObject jObjectResult = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenPrinterGetTemplateView, requestJsonString,0);
            RespondPrintPreviewTemplateDTO templateResultDto = null;
            // Only on a successful result is the preview mapped and printed; a failed result does
            // nothing here.
            if (SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(jObjectResult, out templateResultDto))
            {
                //DTO转换为ViewModel 
                DtoAndViewModelMapper.MapDTOToViewModel(RespondPrintPreviewTemplateDTOViewModel, templateResultDto);
                // Prints the template returned by the server after mapping, not the edited text
                // sent in the request.
                new MiviDor.Printer.PrintPreview().PrintByDriver(RespondPrintPreviewTemplateDTOViewModel.Template);
            }
        }

        private void DoSaveTemplateCommand()
        {
            //保存数据

            if (!Enum.IsDefined(typeof(EnumCookRoomPrintTemplateType), int_PageIndex))
                return;

            string strValidateResult;
            // Validation runs before any network call; on failure the message is shown and nothing
            // is sent.
            bool isValidate = this.ValidateTemplate(this.RespondPrintSettingsForTemplateDTOViewModel.Template, out strValidateResult);
            if (isValidate == false)
            {
                HttpBaseHelper.Instance.ShowMessage(strValidateResult, "");
                return;
            }

            RequestPrintSettingsSaveTemplateDTO saveTemplateResulstDto = new RequestPrintSettingsSaveTemplateDTO()
            {
                 Template = RespondPrintSettingsForTemplateDTOViewModel.Template,
                 Is_Package = RespondPrintSettingsForTemplateDTOViewModel.Is_Package.ToLower().Equals("true") ? "1" : "0",
                 Is_Remark = RespondPrintSettingsForTemplateDTOViewModel.Is_Remark.ToLower().Equals("true") ? "1" : "0",
                 Is_Subtotal = RespondPrintSettingsForTemplateDTOViewModel.Is_Subtotal.ToLower().Equals("true") ? "1" : "0",
                 Is_Del = RespondPrintSettingsForTemplateDTOViewModel.Is_Del.ToLower().Equals("true") ? "1" : "0",
                 Is_ShowPrivilegeName = RespondPrintSettingsForTemplateDTOViewModel.Is_ShowPrivilegeName.ToLower().Equals("true") ? "1" : "0",
            };
            // Uses GetTemplateType so a snack user saves seat pages under the snack_ names.
            saveTemplateResulstDto.Type = GetTemplateType();
            string requestJsonString = SingleJsonConvertHelper.Instance.ConvertToString(saveTemplateResulstDto);
            //获取
            JObject jObjectResult = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenPrinterSaveTemplate, requestJsonString,0);

            string strErrorInfo = string.Empty;
            //验证获取结果并显示
            HttpBaseHelper.Instance.ShowMessage(SingleJsonConvertHelper.Instance.CheckJsonResult(jObjectResult, out strErrorInfo) ? "保存成功" : string.Format("保存模版失败：{0}", strErrorInfo), "提示信息");
        }

        /// <summary>
        /// 验证模板元素格式
        /// </summary>
        /// <param name="template">模板数据</param>
        /// <param name="errorTips">错误提示</param>
        /// <returns>验证是否通过</returns>
        private bool ValidateTemplate(string template, out string errorTips)
        {
            // Splits only on "\r\n", so text such as "a<b>\nc" is checked as one line; a null
            // template throws here.
            string[] tempLines = template.Split(new string[] { "\r\n"}, StringSplitOptions.RemoveEmptyEntries);
            foreach (string oneTempLine in tempLines.Where(line => !string.IsNullOrEmpty(line)))
            {
                //空行跳过验证
                if (string.IsNullOrWhiteSpace(oneTempLine))
                    continue;
                //1.验证当前行的<>成对
                if (!Regex.Matches(oneTempLine, "<").Count.Equals(Regex.Matches(oneTempLine, ">").Count))
                {
                    errorTips = string.Format("行格式错误：\n{0}", oneTempLine);
                    return false;
                }
                //2.不存在<<、>>和<>
                if (Regex.IsMatch(oneTempLine, "<<") || Regex.IsMatch(oneTempLine, ">>") || Regex.IsMatch(oneTempLine, "<>"))
                {
                    errorTips = string.Format("行格式错误：\n{0}", oneTempLine);
                    return false;
                }
                //3.验证占位符成对
                //3.1验证{}数量一致
                if (!Regex.Matches(oneTempLine, "{").Count.Equals(Regex.Matches(oneTempLine, "}").Count))
                {
                    errorTips = string.Format("行格式错误：\n{0}", oneTempLine);
                    return false;
                }
                //3.2不存在{{}}
                if (Regex.IsMatch(oneTempLine, "{{") || Regex.IsMatch(oneTempLine, "}}"))
                {
                    errorTips = string.Format("行格式错误：\n{0}", oneTempLine);
                    return false;
                }
            }
            // Reached when every line passes, including an empty template with no lines.
            errorTips = string.Empty;
            return true;
        }

        private void DoGetDefaultTemplateCommand()
        {
            //获取默认模板
            if (Enum.IsDefined(typeof(EnumCookRoomPrintTemplateType), int_PageIndex))
            {
                var type = GetTemplateType();

                // Sent as a "type=..." string rather than JSON, the same form LoadPrintTemplate
                // uses.
                string reqJsonString = string.Format("type={0}", type);
                //获取
                JObject jObjectResult = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenPrinterGetDefaultTemplate, reqJsonString,0);
                RespondPrintSettingsDefaultTemplateDTO templateDTO = null;
                // Only the template text is replaced; flags and tags keep their loaded values, and
                // nothing is stored until the save command runs.
                if (SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(jObjectResult, out templateDTO))
                {
                    RespondPrintSettingsForTemplateDTOViewModel.Template = templateDTO.Template;
                }
            }
        }

        /// <summary>
        /// 根据选择的页签取对应的值
        /// </summary>
        /// <returns></returns>
        private string GetTemplateType()
        {
            // For example, index 4 gives "seat_kitchen", which a snack user gets as
            // "snack_kitchen"; takeaway and tag types never change.
            string type = ((EnumCookRoomPrintTemplateType)int_PageIndex).ToString();
            //是否快餐用户
            if (LorveZo.Tool.Config.SystemValue.IsSnackUser)
            {
                if (int_PageIndex == (int)EnumCookRoomPrintTemplateType.seat_order || int_PageIndex == (int)EnumCookRoomPrintTemplateType.seat_check || int_PageIndex == (int)EnumCookRoomPrintTemplateType.seat_kitchen)
                {
                    type = type.Replace("seat_", "snack_");
                }
            }
            return type;
        }

        /// <summary>
        /// 加载相关模板数据
        /// </summary>
        private void LoadPrintTemplate()
        {
            //获取
            var type = GetTemplateType();

            string reqJsonString = string.Format("type={0}", type);
            //获取
            JObject jObjectResult = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.ScreenPrinterGetTemplate, reqJsonString,0);
            RespondPrintSettingsForTemplateDTO templateResultDto = null;
            // On a failed result the earlier template, tags and flags stay as they were.
            if (SingleJsonConvertHelper.Instance.CheckAndReturnJsonResult(jObjectResult, out templateResultDto))
            {
                //DTO转换为ViewModel 
                DtoAndViewModelMapper.MapDTOToViewModel(RespondPrintSettingsForTemplateDTOViewModel, templateResultDto);
                if (RespondPrintSettingsForTemplateDTOViewModel != null)
                {
                    // BindingTags and BindingCommonTags are cleared and rebuilt from the loaded
                    // lists on each load.
                    RespondPrintSettingsForTemplateDTOViewModel.BindingTags = string.Empty;
                    RespondPrintSettingsForTemplateDTOViewModel.BindingCommonTags = string.Empty;
                    // Each tag is followed by a newline, so tags "A" and "B" give "A\nB\n".
                    foreach (var item in RespondPrintSettingsForTemplateDTOViewModel.Tags)
                    {
                        RespondPrintSettingsForTemplateDTOViewModel.BindingTags += item + "\n";
                    }
                    foreach (var item in RespondPrintSettingsForTemplateDTOViewModel.CommonTags)
                    {
                        RespondPrintSettingsForTemplateDTOViewModel.BindingCommonTags += item + "\n";
                    }

                    //将是否删除带选中状态的和是否显示优惠名称的数字型值修改成bool型值
                    RespondPrintSettingsForTemplateDTOViewModel.Is_Del = RespondPrintSettingsForTemplateDTOViewModel.Is_Del == "1" ? "true" : "false";
                    RespondPrintSettingsForTemplateDTOViewModel.Is_ShowPrivilegeName =RespondPrintSettingsForTemplateDTOViewModel.Is_ShowPrivilegeName == "1" ? "true" : "false";
                }
            }
        }
    }
}
