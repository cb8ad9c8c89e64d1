// Stand-in for the Common Service Locator (Microsoft.Practices.ServiceLocation) used with Prism 4:
// IServiceLocator, the static ServiceLocator, ServiceLocatorImplBase and ActivationException.
namespace Microsoft.Practices.ServiceLocation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>Resolves services by type and, optionally, by a key.</summary>
    public interface IServiceLocator : IServiceProvider
    {
        object GetInstance(Type serviceType);
        object GetInstance(Type serviceType, string key);
        IEnumerable<object> GetAllInstances(Type serviceType);
        TService GetInstance<TService>();
        TService GetInstance<TService>(string key);
        IEnumerable<TService> GetAllInstances<TService>();
    }

    /// <summary>Hands out the current locator.</summary>
    public delegate IServiceLocator ServiceLocatorProvider();

    /// <summary>Holds the application-wide locator that the bootstrapper sets.</summary>
    public static class ServiceLocator
    {
        private static ServiceLocatorProvider currentProvider;

        public static IServiceLocator Current
        {
            get
            {
                if (currentProvider == null)
                {
                    throw new InvalidOperationException("ServiceLocator.SetLocatorProvider has not been called.");
                }
                return currentProvider();
            }
        }

        public static void SetLocatorProvider(ServiceLocatorProvider newProvider)
        {
            currentProvider = newProvider;
        }
    }

    /// <summary>Thrown when a service cannot be resolved.</summary>
    [Serializable]
    public class ActivationException : Exception
    {
        /// <summary>
        /// This stub declares no protected constructor taking SerializationInfo and
        /// StreamingContext, which the library's serializable ActivationException has for
        /// deserialization.
        /// </summary>
        public ActivationException()
        {
        }

        public ActivationException(string message) : base(message)
        {
        }

        public ActivationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// Base for locators: implements every overload through DoGetInstance / DoGetAllInstances and wraps
    /// their failures in ActivationException.
    /// </summary>
    public abstract class ServiceLocatorImplBase : IServiceLocator
    {
        public virtual object GetService(Type serviceType)
        {
            return this.GetInstance(serviceType, null);
        }

        public virtual object GetInstance(Type serviceType)
        {
            return this.GetInstance(serviceType, null);
        }

        public virtual object GetInstance(Type serviceType, string key)
        {
            try
            {
                return this.DoGetInstance(serviceType, key);
            }
            catch (ActivationException)
            {
                // An ActivationException from DoGetInstance is rethrown unchanged in this stub,
                // whereas the library's base class wraps it, like any other exception, in a new
                // ActivationException.
                throw;
            }
            catch (Exception ex)
            {
                throw new ActivationException(this.FormatActivationExceptionMessage(ex, serviceType, key), ex);
            }
        }

        public virtual IEnumerable<object> GetAllInstances(Type serviceType)
        {
            try
            {
                return this.DoGetAllInstances(serviceType);
            }
            catch (Exception ex)
            {
                throw new ActivationException(this.FormatActivateAllExceptionMessage(ex, serviceType), ex);
            }
        }

        public virtual TService GetInstance<TService>()
        {
            return (TService)this.GetInstance(typeof(TService), null);
        }

        public virtual TService GetInstance<TService>(string key)
        {
            return (TService)this.GetInstance(typeof(TService), key);
        }

        public virtual IEnumerable<TService> GetAllInstances<TService>()
        {
            return this.GetAllInstances(typeof(TService)).Cast<TService>();
        }

        protected abstract object DoGetInstance(Type serviceType, string key);

        protected abstract IEnumerable<object> DoGetAllInstances(Type serviceType);

        protected virtual string FormatActivationExceptionMessage(Exception actualException, Type serviceType, string key)
        {
            return string.Format("Activation error occurred while trying to get instance of type {0}, key \"{1}\"", serviceType.Name, key);
        }

        protected virtual string FormatActivateAllExceptionMessage(Exception actualException, Type serviceType)
        {
            return string.Format("Activation error occurred while trying to get all instances of type {0}", serviceType.Name);
        }
    }
}
