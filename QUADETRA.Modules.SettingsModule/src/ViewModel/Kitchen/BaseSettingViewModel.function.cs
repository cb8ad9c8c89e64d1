/*
 * Loads and saves the kitchen base timing settings over HTTP. GetDetail fetches the settings,
 * parses the nested "list" object into the four time properties and falls back to SetDefault on
 * any error. DoSaveCommand sends the current properties back as a form-encoded string, and
 * SaveSuccess reports the server's answer in a message box. Both the load and the save run inside
 * Observable.Start, off the calling thread.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using DtoMapDtoModel;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.Tool.DataTool;
using LorveZo.Tool.JsonConvertTool;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.WpfClient.Business;
using LorveZo.WpfClient.Transport.ClientService;

/* 功能函数区域 */
namespace WpfClient.Modules.SettingsModule.ViewModel.Kitchen
{
    public partial class BaseSettingViewModel : ScViewModelBase
    {
        #region Command执行方法

        //保存
        private void DoSaveCommand()
        {
            Observable.Start(() =>
            {
                // Keys match the ones GetDetail reads: time_total is TotalTime, time_interval
                // StepTime, time_alter TipTime and time_alter_seat_order HallTipTime, so a saved
                // value reloads into the same property.
                string _postString = string.Format("time_total={0}&time_interval={1}&time_alter={2}&time_alter_seat_order={3}", 
                    TotalTime,
                    StepTime,
                    TipTime,
                    HallTipTime);
                HttpBaseHelper.Instance.GetRequestJObjectAsync(UrlPathInfo.Instance.SaveBaseSetting, _postString, SaveSuccess, null);
            });
        }

        private void SaveSuccess(JObject resultObj)
        {
            // The cast needs a "result" field that holds a boolean.
            bool result = (bool)resultObj["result"];
            if (!result)
            {
                string Msg = resultObj["msg"].ToString();
                HttpBaseHelper.Instance.ShowMessage(Msg, "错误提示");
                return;
            }

            HttpBaseHelper.Instance.ShowMessage("基本设置保存成功!", "提示");
        }

        #endregion

        public void GetDetail()
        {
            Observable.Start(() =>
            {
                JObject result = HttpBaseHelper.Instance.GetRequestJObjectSync(UrlPathInfo.Instance.BaseSettingInfo, "");
                string Msg = string.Empty;
                if (!SingleJsonConvertHelper.Instance.CheckJsonResult(result, out Msg))//出错了
                {
                    SetDefault();
                    HttpBaseHelper.Instance.ShowMessage(Msg, "错误提示");
                    return;
                }
                string data = result["data"].ToString();
                try
                {
                    // CRLF pairs are stripped, then the data is read as a map of string maps and
                    // only the "list" map is used; a missing key or malformed JSON throws and
                    // lands in the catch.
                    Dictionary<string, Dictionary<string, string>> model = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(data.Replace("\r\n",""));
                    // TryParse writes straight into the backing fields and yields 0 for an
                    // unparsable value; the property assignments below then raise the change
                    // notifications.
                    int.TryParse(model["list"]["time_alter"].ToString(), out tipTime);
                    int.TryParse(model["list"]["time_alter_seat_order"].ToString(), out hallTipTime);
                    int.TryParse(model["list"]["time_interval"].ToString(), out stepTime);
                    int.TryParse(model["list"]["time_total"].ToString(), out totalTime);
                    TipTime = tipTime;
                    HallTipTime = hallTipTime;
                    StepTime = stepTime;
                    TotalTime = totalTime;
                }
                catch 
                {
                    SetDefault();
                }
            });
        }

        private void SetDefault()
        {
            StepTime = 5;
            TotalTime = 20;
            TipTime = 90;
            HallTipTime = 5;
        }
    }
}
