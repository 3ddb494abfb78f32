namespace GooglePlayGames.BasicApi.Quests
{
	/// <summary>
	///  Result of accepting a quest (to enter a quest).
	/// </summary>
	public enum QuestAcceptStatus
	{
		/// <summary>
		/// The accept call succeeded.
		/// </summary>
		Success = 0,

		/// <summary>
		/// An error occurred due to bad input.
		/// </summary>
		BadInput = 1,

		/// <summary>
		/// An error occurred due to an internal error
		/// </summary>
		InternalError = 2,

		/// <summary>
		/// The user was not authorized to accept the quest
		/// </summary>
		NotAuthorized = 3,

		/// <summary>
		/// A timeout occurred while communicating with the server.
		/// </summary>
		Timeout = 4,

		/// <summary>
		/// The Quest is no longer available.
		/// </summary>
		QuestNoLongerAvailable = 5,

		/// <summary>
		/// The quest has not started and completing is therefore not possible.
		/// </summary>
		QuestNotStarted = 6
	}

	/// <summary>
	/// Result of claiming a quest milestone.
	/// </summary>
	public enum QuestClaimMilestoneStatus
	{
		/// <summary>
		/// The claim call succeeded.
		/// </summary>
		Success = 0,

		/// <summary>
		/// An error occurred due to bad input.
		/// </summary>
		BadInput = 1,

		/// <summary>
		/// An error occurred due to an internal error
		/// </summary>
		InternalError = 2,

		/// <summary>
		/// The user was not authorized to accept the quest
		/// </summary>
		NotAuthorized = 3,

		/// <summary>
		/// A timeout occurred while communicating with the server.
		/// </summary>
		Timeout = 4,

		/// <summary>
		/// The player has already claimed the quest milestone.
		/// </summary>
		MilestoneAlreadyClaimed = 5,

		/// <summary>
		/// The quest milestone state was expected to be redeemable, but the
		/// quest is either not started, or have already been completed by the
		/// player.
		/// </summary>
		MilestoneClaimFailed = 6
	}

	/// <summary>
	/// The state of a milestone.
	/// </summary>
	public enum MilestoneState
	{
		/// <summary>
		/// The milestone has not yet been completed.
		/// </summary>
		NotStarted = 1,

		/// <summary>
		/// Signifies that the milestone has been accepted
		/// </summary>
		NotCompleted = 2,

		/// <summary>
		/// The milestone is completed and must be claimed to receive rewards.
		/// </summary>
		CompletedNotClaimed = 3,

		/// <summary>
		/// The milestone has been completed and the player has claimed the milestone
		/// reward.
		/// </summary>
		Claimed = 4
	}


}
