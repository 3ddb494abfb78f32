using UnityEngine;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.BasicApi.Quests;
using GooglePlayGames.BasicApi.Events;
using System;

namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// The different Time Span values for the leaderboard.
	/// </summary>
	public enum LeaderboardTimeSpan
	{
		/// <summary>
		/// Pull scores for daily leaderboards
		/// </summary>
		Daily = 1,

		/// <summary>
		/// Pull scores for weekly leaderboards
		/// </summary>
		Weekly = 2,

		/// <summary>
		/// Pull all time scores for leaderboards
		/// </summary>
		AllTime = 3,
	}

	/// <summary>
	/// The different Leaderboard Collection types.
	/// </summary>
	public enum LeaderboardCollection
	{

		/// <summary>
		/// Pull Scores for public leaderboards
		/// </summary>
		Public = 1,

		/// <summary>
		/// Pull Scores for social leaderboards
		/// </summary>
		Social = 2,
	}

	/// <summary>
	/// Dictates if the returned Scores for a leaderboard are centered around
	/// the current user, or they are at the top of the ranking
	/// </summary>
	public enum LeaderboardStart
	{
		/// <summary>
		/// Returns the Scores at the top of the board
		/// </summary>
		TopScores = 1,

		/// <summary>
		/// Returns scores centered around the user
		/// </summary>
		PlayerCentered = 2,
	}

	/// <summary>
	/// Define the source to read the object from.
	/// </summary>
	public enum DataSource
	{
		/// <summary>
		/// Load from either cache or network, which ever is available
		/// with a preference to Cache
		/// </summary>
		ReadCacheOrNetwork,

		/// <summary>
		/// Loads only from the network, which is always the most
		/// up to date value as well as consuming network resources
		/// </summary>
		ReadNetworkOnly,
	}

	/// <summary>
	/// This callback will be invoked if an invitation arrives
	/// at your game and you are the one chosen to handle it. It is up to you to decide what
	/// to do with the invitation. You can, for example, display it on an area of your UI
	/// called "Invitations", or immediately start a match with the inviter.
	/// Your callback may be, for example:
	///     void OnInvitationReceived(Invitation invitation, bool shouldAutoAccept) {
	///         if (shouldAutoAccept) {
	///             PlayGamesPlatform.Instance.RealTime.AcceptInvitation(invitation, this);
	///         } else {
	///             PlayGamesPlatform.Instance.RegisterInvitationDelegate(OnInvitationReceived);
	///         }
	///     }
	/// </summary>
	/// <remarks>
	/// This will only be called once, and will be called on your registered invitation delegate. If the
	/// callback isn't registered, the invitation will be thrown away and not delivered, so it's good
	/// practice to always register an invitation delegate in your game.
	/// </remarks>
	/// <param name="invitation">The Invitation representing the possible match, use the
	/// <see cref="GooglePlayGames.BasicApi.Multiplayer.IRealTimeMultiplayerClient"/>
	/// to accept the invitation or decline it.
	/// </param>
	/// <param name="shouldAutoAccept">Should automatically accept within a real-time match if true,
	/// this is set when a user presses a button through the notification that we have provided.</param>
	public delegate void InvitationReceivedDelegate(Invitation invitation,
	                                                bool shouldAutoAccept);
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	/// <summary>
	/// This callback will be called when a Turn Based match has changed.
	/// This should be used when an inbox is resolved, or the player clicked the
	/// notification that we provided to launch a match.
	/// </summary>
	/// <remarks>
	/// This callback should interject any current turn based game play, and
	/// launch the current match the match determined by the match Id.
	/// </remarks>
	/// <param name="match">The newly changed match.</param>
	/// <param name="shouldAutoLaunch">If should auto launch, this should start the game.
	/// This is set when a user presses a button through the notification that we have provided.</param>
	public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
