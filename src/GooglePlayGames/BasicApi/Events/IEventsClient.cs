using System.Collections.Generic;
using System;

namespace GooglePlayGames.BasicApi.Events
{
	/// <summary>
	/// Visibility values for <see cref="IEventsClient"/>
	/// </summary>
	public enum EventVisibility
	{
		/// <summary>
		/// only visible via api to games
		/// </summary>
		Hidden = 1,
		/// <summary>
		/// Revealed in games that have a UI for events.
		/// </summary>
		Revealed = 2,
	}

	/// <summary>
	/// Defines the operations that are available with Events in the Google Play Games Service
	/// </summary>
	/// <remarks>Events are used as a tracking system that allows you to create events in the Google Play Games Developer
	/// Console that are used to track when something is finished.  Examples of that could be used to track:
	/// "Killed 1000 Enemies", or "Won 50 Games".  The goals of events is to allow you to create long term
	/// goals (or short term ones as well)</remarks>
	public interface IEventsClient
	{
		/// <summary>
		/// Increments the event associated with the passed event Id
		/// </summary>
		/// <param name="eventId">Event identifier to increment.</param>
		/// <param name="stepsToIncrement">The number of steps to change the progress by, this is 
		/// assumed to be greater than 0, and stepsToIncrement is always added to the previous value.</param>
		void IncrementEvent(string eventId, uint stepsToIncrement);

		/// <summary>
		/// Retrieves the specified event's data via a callback
		/// </summary>
		/// <param name="source">Source of data to retrieve.</param>
		/// <param name="eventId">the Id of the event to retrieve.</param>
		/// <param name="callback">Callback of where to send the returned <see cref="IEvent"/></param>
		void FetchEvent(DataSource source, string eventId, Action<ResponseStatus, IEvent> callback);

		/// <summary>
		/// Fetches all the events and passes them through the callback.
		/// </summary>
		/// <param name="source">DataSource - Options are Cache or Network.</param>
		/// <param name="callback">Callback that has the status of events/></param>
		void FetchAllEvents(DataSource source,
							Action<ResponseStatus, List<IEvent>> callback);
	}

}
