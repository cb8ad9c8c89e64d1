/*
 * Gives each type T one shared instance, created lazily the first time Instance is read. The
 * instance is built inside a nested class's static constructor, which the runtime runs once, on
 * first access. If construction fails, the exception is stored and rethrown on every read of
 * Instance. The protected constructor throws when an instance already exists, which stops direct
 * construction with new.
 */
using System;
using Microsoft.Practices.Prism.ViewModel;

namespace LorveZo.WpfClient.Moudlues.LogInMoudule.ViewModel.RegisterSteps
{
    public class Singleton<T> : NotificationObject where T : new()
    {
        protected Singleton()
        {
            // During the first creation, Instance reads the nested class's fields while its static
            // constructor is still running on the same thread, so it sees null and does not throw.
            if (Instance != null)
            {
                throw new Exception("请调用Instance,而不是构造函数");
            }
        }

        public static T Instance
        {
            get
            {
                // A failed creation is permanent: every later access rethrows the same stored
                // exception.
                if (SingletonCreator.exception != null)
                {
                    throw SingletonCreator.exception;
                }
                return SingletonCreator.instance;
            }
        }

        private class SingletonCreator
        {
            internal static readonly T instance;
            internal static readonly Exception exception;

            static SingletonCreator()
            {
                try
                {
                    instance = Activator.CreateInstance<T>();
                }
                catch (Exception e)
                {
                    // Activator wraps constructor exceptions in TargetInvocationException, so the
                    // inner exception is unwrapped to expose the real cause.
                    if (e.InnerException != null)
                    {
                        exception = e.InnerException;
                    }
                    else
                    {
                        exception = e;
                    }
                }
            }
        }
    }
}
