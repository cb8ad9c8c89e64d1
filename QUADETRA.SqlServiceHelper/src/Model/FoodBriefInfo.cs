/*
 * A selectable item inside a FoodSetPart that reports changes through Prism's NotificationObject.
 * Checking it sets its count, and the count drives HaveValue. When the parent allows one choice
 * and is not fixed, checking one item unchecks its siblings. Id, Name, SetCount, Parent, DetailID
 * and GroupId raise no change event.
 */
using Microsoft.Practices.Prism.ViewModel;
using System.Linq.Expressions;


namespace LorveZo.SqlServiceHelper.Model
{

    public class FoodBriefInfo : NotificationObject
    {
        /// <summary>
        /// Each notifying setter returns early when the new value equals the stored one, so a
        /// repeated assignment fires no event.
        /// </summary>
        bool _isChecked;
        int _count;
        bool _haveValue;
        string _kindName;
        bool _isSoldOut;
        public string Id { get; set; }

        public string Name { get; set; }

        public int SetCount { get; set; }

        public FoodSetPart Parent { get; set; }

        public string DetailID { get; set; }

        public string GroupId { get; set; }

        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                if (_isChecked != value)
                {   
                    _isChecked = value;

                    // Checking gives a Count of 1 and unchecking gives 0, and through Count this
                    // also updates HaveValue.
                    Count = value ? 1 : 0;

                    if (value)
                    {
                        if (Parent != null)
                        {
                            // With AvaliableCount 1 and IsFixed false, checking item B while A is
                            // checked sets A.IsChecked to false. That false assignment skips this
                            // branch, so the cascade stops after one level.
                            if (Parent.AvaliableCount == 1 && !Parent.IsFixed)
                            {
                                foreach (var child in Parent.Children)
                                {
                                    if (child != this)
                                    {
                                        child.IsChecked = false;
                                    }
                                }
                            }
                        } 
                    }                    
                    RaisePropertyChanged(() => IsChecked);

                }
            }
        }

        public int Count
        {
            get { return _count; }
            set
            {
                if (_count != value)
                {
                    _count = value;
                    
                    // Any count above zero gives true, and zero or a negative count gives false.
                    // Setting Count directly leaves IsChecked unchanged.
                    HaveValue = value > 0;

                    RaisePropertyChanged(() => Count);
                }
            }
        }
        public bool HaveValue
        {
            get { return _haveValue; }
            set
            {
                if (_haveValue != value)
                {
                    _haveValue = value;
                    RaisePropertyChanged(() => HaveValue);
                }
            }
        }

        public string KindName
        {
            get { return _kindName; }
            set
            {
                if (_kindName != value)
                {
                    _kindName = value;
                    RaisePropertyChanged(() => KindName);

                }
            }
        }

        public bool IsSoldOut
        {
            get { return _isSoldOut; }
            set
            {
                if (_isSoldOut != value)
                {
                    _isSoldOut = value;
                    RaisePropertyChanged(() => IsSoldOut);
                }
            }
        }
    }
}
