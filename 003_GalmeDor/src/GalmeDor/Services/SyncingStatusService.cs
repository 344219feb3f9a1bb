/*
 * Lets background sync code tell subscribed screens how syncing is going: progress text for saved
 * recipes, plus a signal each when recipes or collections are ready to show. Screens add and
 * remove handlers in pairs, combined into three multicast delegates under one lock. Each notifier
 * copies its delegate under that lock and invokes the copy outside it. Delegates are immutable, so
 * a handler that subscribes or unsubscribes during a call does not change who receives that call,
 * and no handler runs while the lock is held.
 */
using System;

namespace GalmeDor.Services
{
    // Tells the screens how the background sync of saved recipes and collections is going.
    public class SyncingStatusService
    {
        /// <summary>
        /// One shared instance, created on first use of the type, so publishers and screens reach
        /// the same handlers.
        /// </summary>
        public static SyncingStatusService Instance { get; } = new SyncingStatusService();

        private readonly object _lock = new object();
        private Action<string, string> _recipesHandlers;
        private Action _recipesDisplayHandlers;
        private Action _collectionsDisplayHandlers;

        /// <summary>
        /// These flags are plain properties, set and read without the lock.
        /// </summary>
        public bool IsSyncingSavedRecipes { get; set; }
        public bool IsSyncingUserCollections { get; set; }
        public bool IsStillSyncing => IsSyncingSavedRecipes || IsSyncingUserCollections;

        public void SubscribeRecipesHandler(Action<string, string> handler) { lock (_lock) _recipesHandlers += handler; }
        public void UnsubscribeRecipesHandler(Action<string, string> handler) { lock (_lock) _recipesHandlers -= handler; }
        public void SubscribeRecipesDisplayHandler(Action handler) { lock (_lock) _recipesDisplayHandlers += handler; }
        public void UnsubscribeRecipesDisplayHandler(Action handler) { lock (_lock) _recipesDisplayHandlers -= handler; }
        public void SubscribeCollectionsDisplayHandler(Action handler) { lock (_lock) _collectionsDisplayHandlers += handler; }
        public void UnsubscribeCollectionsDisplayHandler(Action handler) { lock (_lock) _collectionsDisplayHandlers -= handler; }

        // Progress of the saved recipes download, e.g. "30 of 120".
        public void UpdateSavedRecipeStatus(string status) => UpdateSavedRecipeStatus(status, null);

        // A custom message replaces the progress text.
        public void UpdateSavedRecipeStatus(string status, string customMessage)
        {
            Action<string, string> handlers;
            lock (_lock) handlers = _recipesHandlers;
            handlers?.Invoke(status, customMessage);
        }

        public void NotifyRecipesReadyForDisplay()
        {
            Action handlers;
            lock (_lock) handlers = _recipesDisplayHandlers;
            handlers?.Invoke();
        }

        public void NotifyCollectionsReadyForDisplay()
        {
            Action handlers;
            lock (_lock) handlers = _collectionsDisplayHandlers;
            handlers?.Invoke();
        }
    }
}
