/*
 * FetchAllEvents and FetchEvent read from the chosen DataSource and pass a ResponseStatus with
 * their results to a callback. IncrementEvent adds an unsigned step count, which cannot be
 * negative.
 */
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events {
    /// <summary>
    ///     Defines the operations supported by Google Play Games Events.
    /// </summary>
    public interface IEventsClient {
        void FetchAllEvents(DataSource source, System.Action<ResponseStatus, List<IEvent>> callback);

        void FetchEvent(DataSource source, string eventId, System.Action<ResponseStatus, IEvent> callback);

        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
