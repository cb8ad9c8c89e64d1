/*
 * Handles open and dismiss commands on news rows bound to MSelectNews. Opening ignores items
 * already read and dispatches on N_Type. Dismissing marks the item read in the row and in storage,
 * then reloads UIDate.NewsList.
 */
using Kitchen.Model.News;
using Kitchen.Sockets;
using static Kitchen.View.UI.Datas;
using Kitchen.Win.UIHande;
using Kitchen.Win.Wins;
using Microsoft.Expression.Interactivity.Core;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace Kitchen.Win.Command.Com
{
   public class NewsCom
    {
       public ICommand RemoveClickEventCom { get; private set; }
       public ICommand OpenClickEventCom { get; private set; }
       public NewsCom()
       {
           RemoveClickEventCom = new ActionCommand(RemoveClickEventClickEvent);
           OpenClickEventCom = new ActionCommand(OpenClickEventClickEvent);
       }
       /// <summary> 打开新闻事件 </summary>
       private void OpenClickEventClickEvent(object obj)
       {
           var model = obj as MSelectNews;
           // Items whose N_IsRead is "1" do not open again.
           if (model.N_IsRead == "1")
               return;
           // Type "1" opens the order-dishes window for N_Key. Type "2" deserialises N_Json into
           // SockeMode<List<string>> and passes its data list, text and ID to the news window. Any
           // other type does nothing.
           switch (model.N_Type)
           {
               case "1":
                   Wins.OrderDishesWin.Open(model.N_Key, HomeMainWin.homeMainWin);
                   break;
               case "2":
                   SockeMode<List<string>> ls = PublicHande.JsonDeserialize<SockeMode<List<string>>>(model.N_Json);
                   // A null deserialisation result opens nothing.
                   if (ls == null)
                       return;
                   Wins.OpenNewsWind.Open(HomeMainWin.homeMainWin, ls.data, model.N_Text, model.N_ID);
                   break;
           }
       }
       /// <summary> 删除新闻事件 </summary>
       private void RemoveClickEventClickEvent(object obj)
       {
           MSelectNews model = obj as MSelectNews;
           if (obj == null)
               return;
           // The row is marked read at once, and the list is reloaded only after SetNewsIsRead so
           // the reload already includes the change. NewsCount is set to 0 rather than
           // decremented.
           model.N_IsRead = "1";
           UIDate.NewsList = null;
           UIDate.SysuiData.SetNewsIsRead(model.N_ID);
           UIDate.NewsCount = 0;
           UIDate.NewsList = UIDate.SysuiData.GetNewsList();
       }
    }
}
