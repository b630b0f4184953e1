using System;

namespace PWInspectorCOM.Factory
{
    /// <summary>
    /// Runs a call inside the SDK activation context.
    /// </summary>
    public interface IActivation
    {
        T WithContextDo<T>(Func<T> func);
    }

    /// <summary>
    /// The activation used when no SDK activation is in force: the call runs as it is.
    /// </summary>
    public class DummyActivation : IActivation
    {
        public T WithContextDo<T>(Func<T> func)
        {
            return func();
        }
    }

    public static class ActivationFactory
    {
        /// <summary>
        /// The SDK activation is not available (ActivationContext.IsActivationAvailable), so calls
        /// run through the pass-through activation.
        /// </summary>
        public static IActivation Create()
        {
            return new DummyActivation();
        }
    }
}
