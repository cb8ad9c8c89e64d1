/*
 * Base for the registration step view models. It provides IDataErrorInfo messages for each field
 * and keeps a CanCommit flag that is recomputed on each property change. The indexer combines
 * attribute checks from ValidationExtension with the subclass's ValidateProperty override.
 * RaisePropertyChanged runs a full-object Validator pass, then ValidateProperty for each public
 * property, and only then forwards the notification. Subclasses assign CommitCommand and override
 * Commit and ValidateProperty.
 */
using System.Linq;
using LorveZo.Tool.Extension;
using DtoMapDtoModel;
using Microsoft.Practices.Prism.ViewModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Input;

namespace LorveZo.WpfClient.Moudlues.LogInMoudule.ViewModel.RegisterSteps
{
    public class VerifiableViewModel<T> : NotificationObject, IDataErrorInfo
    {
        /// <summary>
        /// This field is filled on the first fully valid check. Select is lazy, so GetProperties
        /// runs again on each enumeration.
        /// </summary>
        private IEnumerable<string> _propertyNames;

        private bool _canCommit;
        public bool CanCommit
        {
            get
            {
                return _canCommit;
            }
            set
            {
                if (_canCommit != value)
                {
                    _canCommit = value; 
                    RaisePropertyChanged(()=>CanCommit);
                }
            }
        }

        public ICommand CommitCommand { get; protected set; }

        public string Error
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Attribute errors come first. The override is consulted only when the attribute checks
        /// report nothing.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                var error = ValidationExtension.ValidateProperty<T>(this, columnName);
                if (string.IsNullOrEmpty(error))
                {
                    error = ValidateProperty(columnName);
                }

                return error;
            }
        }

        protected override void RaisePropertyChanged(string propertyName)
        {
            // Skipping CanCommit's own change prevents recursion, because its setter raises a
            // change through this method.
            if (propertyName != PropertySupport.ExtractPropertyName(() => CanCommit))
            {
                var context = new ValidationContext(this, null, null);
                var result = true;
                try
                {
                    // Passing true checks all validation attributes on every property. Any
                    // exception counts as invalid.
                    Validator.ValidateObject(this, context, true);
                }
                catch
                {
                    result = false;
                }

                if (result)
                {
                    if (_propertyNames == null)
                    {
                        _propertyNames = GetType().GetProperties().Select(p => p.Name);
                    }

                    foreach (var p in _propertyNames)
                    {
                        var propertyErrors = ValidateProperty(p);
                        if (!string.IsNullOrEmpty(propertyErrors))
                        {
                            result = false;
                            break;
                        }
                    }
                }

                // CanCommit is updated before the original notification goes out, so a listener of
                // the changed property already sees the new CanCommit.
                CanCommit = result;
            }

            base.RaisePropertyChanged(propertyName);
        }

        protected virtual void Commit()
        {
        }

        protected virtual string ValidateProperty(string propertyName)
        {
            return string.Empty;
        }
    }
}
