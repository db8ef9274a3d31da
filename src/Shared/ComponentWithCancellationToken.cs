using Microsoft.AspNetCore.Components;

namespace BaseRazorClassLibrary.Shared
{
    /// <summary>
    /// Base for components whose API calls are cancelled when the component is disposed.
    /// </summary>
    public abstract class ComponentWithCancellationToken : ComponentBase, IDisposable
    {
        private CancellationTokenSource _cancellationTokenSource = new();

        protected CancellationToken ComponentCancellationToken => _cancellationTokenSource.Token;

        public virtual void Dispose()
        {
            if (_cancellationTokenSource != null)
            {
                _cancellationTokenSource.Cancel();
                _cancellationTokenSource.Dispose();
                _cancellationTokenSource = null;
            }
        }
    }
}
