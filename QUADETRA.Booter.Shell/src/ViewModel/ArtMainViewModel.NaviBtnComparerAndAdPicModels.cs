/*
 * Orders ribbon toolbar items by their Index and defines plain classes that mirror an ad-picture
 * response. The response holds a result flag and a list whose entries each wrap one picture record
 * under CAdminPic.
 */
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Windows;
using LorveZo.Tool;
using LorveZo.Tool.DataTool;
using DtoMapDtoModel;
using LorveZo.Service.Core;
using MiviDor;
using MiviDor.XMPP;
using LorveZo.WpfClient.UI.CustomCotrols;
using LorveZo.WpfClient.Booter.Shell.View;
using System.Linq;
using System.Data.SqlClient;
using LorveZo.WpfClient.Business;
using System.Windows.Controls;

namespace LorveZo.WpfClient.Booter.Shell.ViewModel
{
    public partial class ArtMainViewModel : ScViewModelBase
    {
    }

    public class NaviBtnComparer : IComparer<RibbonToolbarItemModel>
    {
        public int Compare(RibbonToolbarItemModel x, RibbonToolbarItemModel y)
        {
            // Ascending by Index: 3 against 5 gives a negative value, so 3 sorts first. Equal
            // indexes give 0, and List.Sort does not keep ties in their input order.
            return x.Index.CompareTo(y.Index);
        }
    }

    #region 广告图片
    //广告的图片
    public class AdPicModel
    {
        public bool result { get; set; }
        /// <summary>
        /// Each entry nests its id, url and oem_show one level down, under CAdminPic.
        /// </summary>
        public List<CAdminPicModel> data { get; set; }
    }
    public class CAdminPicModel
    {
        public CAdminPicContent CAdminPic { get; set; }
    }
    public class CAdminPicContent
    {
        public int id { get; set; }
        public string url { get; set; }
        public int oem_show { get; set; }
    }
    #endregion
}
