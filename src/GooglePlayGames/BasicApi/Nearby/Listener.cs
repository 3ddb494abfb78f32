using UnityEngine;


namespace GooglePlayGames.BasicApi.Nearby
{
	/// <summary>
	/// Initialization status.
	/// </summary>
	public enum InitializationStatus
	{
		/// <summary>
		/// Represents the status where the Client is connected on start up.
		/// </summary>
		Success = 0,

		/// <summary>
		/// Represents the status where the Client could not connect due to a version
		/// update being required.
		/// </summary>
		VersionUpdateRequired = 1,

		/// <summary>
		/// Represents an internal error status during initialization.  As this status
		/// is not provided by the Nearby Connection API.  We are treating this status
		/// as all error like which icnldes timeout.
		/// </summary>
		InternalError = 2
	}

	/// <summary>
	/// Discovery listener.
	/// </summary>
	public interface IDiscoveryListener
	{
		/// <summary>
		/// Invoked when an Endpoint is found.
		/// </summary>
		/// <param name="discoveredEndpoint">Discovered endpoint.</param>
		void OnEndpointFound(EndpointDetails discoveredEndpoint);

		/// <summary>
		/// Invoked when an Endpoint is lost.
		/// </summary>
		/// <param name="lostEndpointId">Lost endpoint identifier.</param>
		void OnEndpointLost(string lostEndpointId);
	}

	/// <summary>
	/// Only hears from endpoints that are already connected; found and lost endpoints go to
	/// IDiscoveryListener. isReliableMessage separates the two delivery modes, so a handler should
	/// not count on every unreliable message arriving.
	/// </summary>
	public interface IMessageListener
	{
		/// <summary>
		/// Invoked when a remote Endpoint disconnects.
		/// </summary>
		/// <param name="remoteEndpointId">Remote endpoint identifier.</param>
		void OnRemoteEndpointDisconnected(string remoteEndpointId);

		/// <summary>
		/// Invoked when a message arrives.
		/// </summary>
		/// <param name="remoteEndpointId">Remote endpoint identifier.</param>
		/// <param name="data">Data.</param>
		/// <param name="isReliableMessage">if set to <c>true</c> data is from a reliable message.</param>
		void OnMessageReceived(string remoteEndpointId, byte[] data,
							bool isReliableMessage);
	}
}
