/*
 * Drives a dialog where the user picks dishes inside a food set and chooses how many sets to
 * order. Assigning FoodSet fills the set's kinds and sell-out info, recomputes CanCommit and
 * subscribes to every dish's PropertyChanged, so any later change to a dish's Count re-runs
 * validation. When built with initEventAggregator true, it receives the set through the
 * "SendSelectFoodSetUISource" message. RegisterEvent also works out the reply event name. Commit
 * publishes the chosen set and set count under that name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Prism.ViewModel;
using Microsoft.Practices.ServiceLocation;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Tool;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using LorveZo.Tool.MefTool;
using LorveZo.Tool.MefTool.EventDefine;
using WpfClient.Modules.HallModule.DataService;
using WpfClient.Modules.HallModule;

namespace WpfClient.Modules.HallModule.ViewModel.SetChooser
{
    public class FoodSetChooserViewModel : NotificationObject
    {
        /// <summary>
        /// Name of the event Commit publishes. It stays empty until RegisterEvent sets it, and it
        /// keeps its previous value when the message's Source matches none of the three known
        /// values.
        /// </summary>
        private string strPublishName = "";

        /// <summary>
        /// When false, no aggregator is resolved, so _eventAggregator stays null and Commit
        /// publishes nothing.
        /// </summary>
        private readonly bool _initEventAggregator;

        private readonly IEventAggregator _eventAggregator;

        private ChooseableFoodSet _foodSet;

        public ChooseableFoodSet FoodSet
        {
            get
            {
                return this._foodSet;
            }
            set
            {
                // The old set is unhooked before the field is replaced, because CleanUp walks
                // this.FoodSet. For a new set, kinds and sell-out info are filled before Validate
                // and HookFoods read its parts. Assigning null only unhooks the old set and raises
                // the change.
                if (this._foodSet != value)
                {
                    if (this._foodSet != null)
                    {
                        this.CleanUp();
                    }
                    this._foodSet = value;
                    if (value != null)
                    {
                        SetChooserService.FillKinds(value);
                        SetChooserService.FillSelloutInfo(value);
                        this.Validate();
                        this.HookFoods();
                    }
                    this.RaisePropertyChanged<ChooseableFoodSet>(() => this.FoodSet);
                }
            }
        }

        /// <summary>
        /// Starts at one; the increase and decrease commands keep CanDecreaseSetCount in step with
        /// it.
        /// </summary>
        private int _setCount = 1;

        public int SetCount
        {
            get
            {
                return this._setCount;
            }
            set
            {
                if (this._setCount != value)
                {
                    this._setCount = value;
                    this.RaisePropertyChanged<int>(() => this.SetCount);
                }
            }
        }

        private bool _canCommit;

        public bool CanCommit
        {
            get
            {
                return this._canCommit;
            }
            set
            {
                if (this._canCommit != value)
                {
                    this._canCommit = value;
                    this.RaisePropertyChanged<bool>(() => this.CanCommit);
                }
            }
        }

        private bool _canDecreaseSetCount;

        public bool CanDecreaseSetCount
        {
            get
            {
                return this._canDecreaseSetCount;
            }
            set
            {
                if (this._canDecreaseSetCount != value)
                {
                    this._canDecreaseSetCount = value;
                    this.RaisePropertyChanged<bool>(() => this.CanDecreaseSetCount);
                }
            }
        }

        private bool _canEdit = true;

        public bool CanEdit
        {
            get
            {
                return this._canEdit;
            }
            set
            {
                if (this._canEdit != value)
                {
                    this._canEdit = value;
                    this.RaisePropertyChanged<bool>(() => this.CanEdit);
                }
            }
        }

        public ICommand IncreaseSetCountCommand { get; private set; }

        public ICommand DecreaseSetCountCommand { get; private set; }

        public ICommand IncreaseFoodCountCommand { get; set; }

        public ICommand ResetFoodCountCommand { get; set; }

        public ICommand CommitCommand { get; set; }

        #region Initialize
        public FoodSetChooserViewModel(bool initEventAggregator)
        {
            this._initEventAggregator = initEventAggregator;
            if (this._initEventAggregator)
            {
                // The aggregator is taken from the service locator, and RegisterEvent is
                // subscribed to WpfClientMessageEvent messages under the name
                // "SendSelectFoodSetUISource".
                this._eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
                this._eventAggregator.GetEvent<WpfClientMessageEvent>().Subscribe("SendSelectFoodSetUISource",
                        this.RegisterEvent, true);
            }
            this.InitCommand();
        }
        #endregion

        public void CleanUp()
        {
            // Detaches the validation handler from every dish in the current set. FoodSet must be
            // non-null, since EnumFoodInfo reads its Children.
            this.EnumFoodInfo(f => f.PropertyChanged -= this.FoodPropertyChanged);
        }

        private void RegisterEvent(WpfClientMessageEventArg messageEvent)
        {
            // Goes through the FoodSet setter, so the new set is filled, validated and hooked
            // before the set count is reset to one.
            this.FoodSet = messageEvent.MessageData.ItemSource;
            this.SetCount = 1;
            this.CanDecreaseSetCount = this.SetCount > 1;
            // The reply name is looked up only when MessageData is a dictionary. An explicit
            // "Subscribe" entry wins over "Source"; for example, Source "takeout" selects
            // "OrderViewSelectFoodSetCallBack".
            var eventDicArg = messageEvent.MessageData as IDictionary<string, object>;
            if (eventDicArg != null)
            {
                if (eventDicArg.ContainsKey("Subscribe"))
                {
                    this.strPublishName = messageEvent.MessageData.Subscribe;
                }
                else if (eventDicArg.ContainsKey("Source"))
                {
                    if (messageEvent.MessageData.Source == "HallOrderViewModel")
                    {
                        this.strPublishName = "HallViewSelectFoodSetCallBack";
                    }
                    else if (messageEvent.MessageData.Source == "takeout")
                    {
                        this.strPublishName = "OrderViewSelectFoodSetCallBack";
                    }
                    else if (messageEvent.MessageData.Source == "snack")
                    {
                        this.strPublishName = "FastFoodSelectFoodSetCallBack";
                    }
                }
            }
        }

        private void InitCommand()
        {
            this.IncreaseSetCountCommand = new DelegateCommand(
                () =>
                {
                    this.SetCount++;
                    // CanDecreaseSetCount is kept true only above 1, so the decrease button cannot
                    // take the count below one. RegisterEvent resets SetCount and this flag
                    // together.
                    this.CanDecreaseSetCount = this.SetCount > 1;
                });
            this.DecreaseSetCountCommand = new DelegateCommand(
                () =>
                {
                    // The flag is recomputed after each step, so going from 3 to 2 leaves it true
                    // and going from 2 to 1 turns it false.
                    this.SetCount--;
                    this.CanDecreaseSetCount = this.SetCount > 1;
                });
            this.CommitCommand = new DelegateCommand(this.Commit);
            this.IncreaseFoodCountCommand = new DelegateCommand<FoodBriefInfo>(this.IncreaseFoodCount);
            // Setting Count to zero raises the dish's PropertyChanged, and the hooked handler then
            // re-runs Validate.
            this.ResetFoodCountCommand = new DelegateCommand<FoodBriefInfo>(f => f.Count = 0);
        }

        private void HookFoods()
        {
            this.EnumFoodInfo(f => f.PropertyChanged += this.FoodPropertyChanged);
        }

        #region Validation
        private void Commit()
        {
            if (this._initEventAggregator)
            {
                var publishEvent = this._eventAggregator.GetEvent<WpfClientMessageEvent>();
                // The message is named by strPublishName and carries the current set and set
                // count; the listener for that name handles the selection.
                var publishEventArg = new WpfClientMessageEventArg(strPublishName);
                publishEventArg.MessageData.FoodSet = FoodSet;
                publishEventArg.MessageData.SetCount = SetCount;
                publishEvent.Publish(publishEventArg);
            }
        }

        /// <summary>
        /// Visits every dish at the second level: each part of the set, then each dish within the
        /// part. A null action is ignored.
        /// </summary>
        private void EnumFoodInfo(Action<FoodBriefInfo> foodAction)
        {
            if (foodAction != null)
            {
                foreach (var setPart in this.FoodSet.Children)
                {
                    foreach (var food in setPart.Children)
                    {
                        foodAction.Invoke(food);
                    }
                }
            }
        }
        private void FoodPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var food = sender as FoodBriefInfo;
            // Only changes to Count trigger validation; any other property change on a dish is
            // ignored.
            if (e.PropertyName == PropertySupport.ExtractPropertyName(() => food.Count))
            {
                this.Validate();
            }
        }

        private void Validate()
        {
            // Fixed parts are skipped. Every other part must have dish counts summing exactly to
            // its AvaliableCount: a part with AvaliableCount 2 and dishes at 1 and 1 passes, but 1
            // and 0 fails. A set with no non-fixed parts gives true.
            this.CanCommit =
                this.FoodSet.Children
                .Where(p => !p.IsFixed)
                .All(p => p.AvaliableCount == this.CountFood(p));
        }
        #endregion

        #region Count Control
        private int CountFood(FoodSetPart setPart)
        {
            // Sums Count over the part's dishes, starting from zero, so an empty part counts as
            // zero.
            return
                setPart.Children.Aggregate(0, (w, n) => w + n.Count);
        }

        private void IncreaseFoodCount(FoodBriefInfo food)
        {
            var setPart = food.Parent;
            var sum = this.CountFood(food.Parent);
            // Caps the part's total at AvaliableCount: with 3 available and dishes already summing
            // to 3, the click does nothing. Otherwise the increment raises PropertyChanged and
            // re-runs Validate.
            if (setPart.AvaliableCount > sum)
            {
                food.Count++;
            }
        }
        #endregion
    }
}
