// Stands in for the Havit dialog base: a component holding an HxModal whose ShowAsync waits for the result.
using Microsoft.AspNetCore.Components;

namespace Havit.Blazor.Components.Web.Bootstrap
{
    public abstract class HxDialogBase<TResult> : ComponentBase
    {
        /// <summary>The modal the derived dialog renders (set through @ref).</summary>
        protected HxModal modal = null!;

        private TaskCompletionSource<DialogResult<TResult>>? _pending;
        private HxModal? _watched;

        /// <summary>Shows the dialog and completes when it is hidden, with the result it was hidden with.</summary>
        public async Task<DialogResult<TResult>> ShowAsync()
        {
            var pending = new TaskCompletionSource<DialogResult<TResult>>();
            _pending = pending;
            if (!ReferenceEquals(_watched, modal))
            {
                if (_watched != null) _watched.Closed -= OnModalClosed;
                _watched = modal;
                modal.Closed += OnModalClosed;
            }
            await modal.ShowAsync();
            return await pending.Task;
        }

        protected Task HideAsync(TResult value) => CloseAsync(new DialogResult<TResult> { Successful = true, Value = value });

        protected Task HideAsCancelledAsync() => CloseAsync(new DialogResult<TResult> { Successful = false });

        private async Task CloseAsync(DialogResult<TResult> result)
        {
            var pending = _pending;
            _pending = null;
            await modal.HideAsync();
            pending?.TrySetResult(result);
        }

        // Closed by its own close button, Escape or the backdrop: the caller gets a cancelled result.
        private void OnModalClosed()
        {
            var pending = _pending;
            _pending = null;
            pending?.TrySetResult(new DialogResult<TResult> { Successful = false });
        }
    }
}
