/*
 * Describes one queued API call: the caller's parameters and handler, plus the identity values
 * read when it was queued. The same object is reused across resends and ends up holding the result
 * that is passed to the handler.
 */
using System.Collections.Generic;
using ZHMiniJSON;

	class ApiRequestData
	{
		public ApiResult result;
		public NetRequestType reqType;
		public Dictionary<string, string> dictParams = new Dictionary<string, string>();
		public ApiRequestData.ReadDataComplectedEventHandler handler;
		/// <summary>
		/// Incremented by TimeoutCallback each time a send of this call times out.
		/// </summary>
		public int numAttempts;
		public string apiKey;
		public string userId;
		public string idfa;
		public string deviceUniqueIdentifier;
		public bool isLowPriority;

		public ApiRequestData(NetRequestType reqType, Dictionary<string, string> dictParam, string apiKey, string userId, string idfa, string deviceUniqueIdentifier, bool isLowPriority, ApiRequestData.ReadDataComplectedEventHandler handler)
		{
			this.reqType = reqType;
			this.dictParams = dictParam;
			this.handler = handler;
			this.apiKey = apiKey;
			this.userId = userId;
			this.idfa = idfa;
			this.deviceUniqueIdentifier = deviceUniqueIdentifier;
			this.isLowPriority = isLowPriority;
		}

		public delegate void ReadDataComplectedEventHandler(ApiResult result);
	}
