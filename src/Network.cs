/*
 * Network is one persistent Unity component that queues API requests, sends them from background
 * threads and hands results back on the main thread. sendApiRequest enqueues the data and sets
 * processReadyEvent. Update sees the event and starts a prepared thread running processQueueHead,
 * which signs the form body in createNewRequest and begins an asynchronous HTTP call. RespCallback
 * and ReadCallBack run on thread-pool threads and read the body in chunks. FinishRequest parses
 * the JSON and puts the data on queueCompleted, which Update drains by calling handlers.
 * TimeoutCallback and RespCallback decide, through reqState under a lock on the ApiRequest, which
 * of them handles a send.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Net;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using ZHMiniJSON;

	class Network : MonoBehaviour
	{
		/// <summary>
		/// Also sets how many worker threads Start prepares up front.
		/// </summary>
		private const int MaxRetryTimes = 3;
		/// <summary>
		/// Byte size of each asynchronous read in ReadCallBack; a larger response arrives over
		/// several reads.
		/// </summary>
		private const int ResponseBufferSize = 1024;
		/// <summary>
		/// In milliseconds; used both as HttpWebRequest.Timeout and as the wait registered on the
		/// asynchronous handle.
		/// </summary>
		private const int DefaultTimeout = 20000;

		private static Network _instance;
		/// <summary>
		/// Base for every endpoint except LoadData. It comes from an environment variable when that
		/// is set, otherwise from the fallback.
		/// </summary>
		private string apiUrl = Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://api.example";

		/// <summary>
		/// HMAC key used for CreateUser requests, which are signed before a per-user api key
		/// exists.
		/// </summary>
		public static string sharedSecret = "SHARED_SECRET_PLACEHOLDER";

		/// <summary>
		/// Any thread may set this to ask for the next send. Only Update consumes it, polling with
		/// WaitOne(0) and then resetting it, so worker threads are always started from the main
		/// thread.
		/// </summary>
		private ManualResetEvent processReadyEvent = new ManualResetEvent(false);

		/// <summary>
		/// Pending requests. A normal-priority request stays at the head while it is in flight,
		/// until FinishRequest dequeues it, so a timeout can resend the same head.
		/// </summary>
		private Queue<ApiRequestData> queueApiRequestData = new Queue<ApiRequestData>();
		/// <summary>
		/// Filled from worker and thread-pool threads and drained by Update on the main thread.
		/// </summary>
		private Queue<ApiRequestData> queueCompleted = new Queue<ApiRequestData>();
		/// <summary>
		/// Unstarted threads that each run processQueueHead. A Thread can be started only once, so
		/// each run of processQueueHead adds a fresh one in its finally block.
		/// </summary>
		private Queue<Thread> queueWorkerThreads = new Queue<Thread>();
	
		/// <summary>
		/// Creates a GameObject holding the component when none is known yet. Start assigns
		/// _instance as well, which covers a component placed in a scene rather than made here.
		/// </summary>
		public static Network getInstance()
		{
			if (_instance == null)
			{
				GameObject go = new GameObject("Network");
				go.AddComponent<Network>();

				_instance = go.GetComponent<Network>();
			}
		
			return _instance;
		}

		/// <summary>
		/// DontDestroyOnLoad keeps this object, its queues and its threads alive across scene
		/// loads.
		/// </summary>
		void Start()
		{
			DontDestroyOnLoad(gameObject);
			_instance = this;

			// start our threads
			for (int i = 0; i < MaxRetryTimes; ++i)
			{
				// The threads are only created here; Update starts one each time it finds
				// processReadyEvent set.
				queueWorkerThreads.Enqueue(new Thread(processQueueHead));
			}
		}

		/// <summary>
		/// Runs on a thread-pool thread when the registered wait ends. timedOut is false when the
		/// response handle is signalled first, and then nothing happens.
		/// </summary>
		void TimeoutCallback(System.Object apiReqObj, bool timedOut)
		{
			if(timedOut == true){
				ApiRequest apiReq = (ApiRequest)apiReqObj;

				lock (apiReq)
				{
					// RespCallback may already have taken this send. Checking the state under the
					// same lock decides which callback handles it.
					if (apiReq.reqState != ApiRequestState.Sent) {
						return;
					}
					Logger.log ("timed out");
					apiReq.reqState = ApiRequestState.TimedOut;
					// send back callback status
					if (apiReq.reqData.isLowPriority) {
						ApiResult result = new ApiResult ();
						result.status = WebExceptionStatus.Timeout;
						apiReq.reqData.result = result;
						lock (queueCompleted) {
							queueCompleted.Enqueue (apiReq.reqData);
						}
					}
				}
				
				// kill current response
				if(apiReq.webRequest != null){
					// Abort makes the pending BeginGetResponse complete. RespCallback then finds
					// the TimedOut state and only ends the call.
					apiReq.webRequest.Abort();	
				}
				
				
				// Example with MaxRetryTimes 3: the first and second timeouts set the event so the
				// queue head is sent again, and the third reports Timeout to the caller. A
				// normal-priority request is still at the head, so the resend picks it up.
				if (++apiReq.reqData.numAttempts < MaxRetryTimes) {
					// resend request
					processReadyEvent.Set ();
				} else {
					// ok enough times lets notify the user about this error or kill persistence thread
					// it was low priority task and we don't have time to make it complete in our short
					// live time session
					ApiResult result = new ApiResult ();
					result.status = WebExceptionStatus.Timeout;
					apiReq.reqData.result = result;
					lock (queueCompleted) {
						queueCompleted.Enqueue (apiReq.reqData);
					}
				}
			}
		}

		/// <summary>
		/// Runs each frame on the main thread, so handlers called from here can use Unity APIs.
		/// </summary>
		void Update()
		{
			// dispatch any completed network frames back to the caller via a handler

			if (processReadyEvent.WaitOne(0)) {
				// need to make new worker thread
				processReadyEvent.Reset();
				lock (queueWorkerThreads) {
					// If every prepared thread has been used, a new one is made so there is always
					// a thread to start.
					if(queueWorkerThreads.Count == 0){
						queueWorkerThreads.Enqueue(new Thread(processQueueHead));
					}
					Thread workerThread = queueWorkerThreads.Dequeue();
					workerThread.Start();
				}
			}

			// At most one completed request is delivered per frame; any others wait for later
			// frames.
			if (queueCompleted.Count > 0)
			{
				ApiRequestData reqData;
				lock (queueCompleted)
				{
					reqData = queueCompleted.Dequeue();
				}

				// A result whose handler is null is dropped.
				if (reqData.handler != null)
				reqData.handler(reqData.result);
			}
		}

		/// <summary>
		/// Sets the event only when requests are waiting; the started worker then sends whatever is
		/// at the head.
		/// </summary>
		public void restartProcessing(){
			int count = 0;
			// we stopped processing for some reason, check queue and restart if necessary
			lock (queueApiRequestData) {
				count = queueApiRequestData.Count;
			}
			if (count > 0) {
				processReadyEvent.Set();
			}
		}
		/// <summary>
		/// Removes the head of the pending queue without delivering a result, then signals for the
		/// rest. Dequeue throws InvalidOperationException if the queue is empty.
		/// </summary>
		public void DiscardCurrentRequest(){
			lock (queueApiRequestData) {
				queueApiRequestData.Dequeue();
			}
			restartProcessing();
		}

		/// <summary>
		/// Requests sent through this overload are low priority.
		/// </summary>
		public void sendApiRequest(NetRequestType type, Dictionary<string, string> dictParam, ApiRequestData.ReadDataComplectedEventHandler handler)
		{
			sendApiRequest( type,  dictParam, true,  handler);
		}

		public void sendApiRequest(NetRequestType type, Dictionary<string, string> dictParam, bool isLowPriority, ApiRequestData.ReadDataComplectedEventHandler handler)
		{
			// When offline, the handler is called at once on the caller's thread with
			// NameResolutionFailure, and nothing is queued.
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				ApiResult res = new ApiResult();
				res.status = WebExceptionStatus.NameResolutionFailure;
				res.exception = new WebException("No Internet Connection", res.status);
				handler(res);
				return;
			}

			string apiKey = null;
			string userId = null;
			string idfa = null;
			string deviceUniqueIdentifier = null;

			// The identity values are read from SPPrefs when the request is queued. The device
			// identifier is taken only when no idfa is stored.
			if (SPPrefs.HasKey("UserId"))
			userId = SPPrefs.GetString("UserId");

			if (SPPrefs.HasKey("ApiKey"))
			apiKey = SPPrefs.GetString("ApiKey");

			if (SPPrefs.HasKey("idfa"))
			idfa = SPPrefs.GetString("idfa");
			else
			deviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;

			ApiRequestData reqData = new ApiRequestData(type, dictParam, apiKey, userId, idfa, deviceUniqueIdentifier, isLowPriority, handler);

			// The event is set only if the queue was empty. Otherwise a request already in
			// progress sets it when it finishes.
			bool restartProcessing = false;
			lock (queueApiRequestData)
			{
				if (queueApiRequestData.Count == 0)
				{
					restartProcessing = true;
				}

				queueApiRequestData.Enqueue(reqData);
			}

			// WaitOne(0) returns true when the event is already set, so it is set only when it is
			// clear.
			if (restartProcessing && processReadyEvent.WaitOne(0) == false)
			{
				processReadyEvent.Set();
			}
		}

		// This thread state object is created by the main thread and used by the new thread
		// here we create the request object, create the signature, and package up the data for server
		private ApiRequest createNewRequest(ApiRequestData reqData)
		{
			string postParams = string.Empty;

			// we need to force shared key on all first users
			string key;
			switch (reqData.reqType) {
			case NetRequestType.CreateUser:
				key = sharedSecret;
				break;
			default:
				key = reqData.apiKey;
				break;
			}

			// For CreateUser, an idfa passed in the parameters replaces the stored one, and so it
			// also supplies the signature suffix below.
			if(reqData.reqType == NetRequestType.CreateUser && reqData.dictParams.ContainsKey("idfa")){
				reqData.idfa = reqData.dictParams["idfa"];
			}
			
			// SortedDictionary orders the keys with the default string comparer, so the body and
			// the signed text list parameters in key order whatever order the caller used.
			SortedDictionary<string, string> currDictParams = new SortedDictionary<string, string>();
			
			// uid is added to the caller's own dictionary, so it is still there on a resend; the
			// ContainsKey check prevents adding it twice.
			if (reqData.reqType != NetRequestType.CreateUser && !reqData.dictParams.ContainsKey("uid"))
			reqData.dictParams.Add("uid", reqData.userId);
			
			foreach (KeyValuePair<string, string> keyValPar in reqData.dictParams)
			{
				currDictParams.Add(keyValPar.Key, keyValPar.Value);
			}

			string random = Guid.NewGuid().ToString().Replace("-", string.Empty);

			StringBuilder postParamsSb = new StringBuilder();
			foreach (KeyValuePair<string, string> postPat in currDictParams)
			{
				// Example: {"b":"2","a":"1"} builds "a=1&b=2&", and the Remove below trims it to
				// "a=1&b=2".
				postParamsSb.AppendFormat("{0}={1}&", postPat.Key, postPat.Value);
			}

			// With no parameters the length is 0, and this Remove throws
			// ArgumentOutOfRangeException.
			postParamsSb.Remove(postParamsSb.Length - 1, 1);
			postParams = postParamsSb.ToString();
			
			// The signed text is the body plus the first three characters of userId, or else of
			// idfa, or else of the device identifier lowercased with dashes removed. Example: body
			// "a=1&uid=abc123" with userId "abc123" signs "a=1&uid=abc123abc".
			string builtSentBuffer = postParams;
			if (reqData.userId != null){
				builtSentBuffer += reqData.userId.Substring(0, 3);
			}else if (reqData.idfa != null){
				builtSentBuffer += reqData.idfa.Substring(0, 3);
			}else{
				builtSentBuffer += reqData.deviceUniqueIdentifier.Replace("-", string.Empty).ToLower().Substring(0, 3);
			}
			
			UTF8Encoding encoding = new UTF8Encoding();
			Logger.log("Encrypt");
			Logger.log("builtSentBuffer: "+builtSentBuffer);
			byte[] signedBytes = encoding.GetBytes(builtSentBuffer);
			// A request sent before any api key was issued is signed with an empty key, and the
			// server refuses it, instead of throwing on the worker thread.
			HMACSHA1 hmacsha1 = new HMACSHA1(Encoding.ASCII.GetBytes(key ?? string.Empty));
			
			// Writing through a CryptoStream into Stream.Null feeds the bytes to the HMAC. Close
			// finishes the transform, and only after that can Hash be read.
			CryptoStream cs = new CryptoStream(Stream.Null, hmacsha1, CryptoStreamMode.Write);
			cs.Write(signedBytes, 0, signedBytes.Length);
			cs.Close();
			
			byte[] outBuffer = hmacsha1.Hash;
			
			Logger.log("Encrypt1111");
			// BitConverter gives text like "AB-CD-..."; dropping the dashes and lowercasing gives
			// 40 hex characters for the 20-byte HMAC-SHA1.
			string outBufferStr = BitConverter.ToString(outBuffer).Replace("-", string.Empty).ToLower(); 

			StringBuilder postParamsSb2 = new StringBuilder(postParams);
			// The signature goes last as field m3, after all the fields it covers.
			postParamsSb2.AppendFormat("&{0}={1}", "m3", outBufferStr);
			postParams = postParamsSb2.ToString();

			Logger.log("builtSentBuffer: "+postParams);
			// ok we are good to go, send
			if(reqData.reqType == NetRequestType.LoadData){
				postParams = string.Empty;
			}
			
			ApiRequest apiReq = new ApiRequest();
			apiReq.reqData = reqData;
			apiReq.postParams = postParams;
			byte[] bytes = encoding.GetBytes(postParams);
			apiReq.contentLength = bytes.Length;
			
			string remoteUrl = string.Empty;
			// Each request type maps to one path under apiUrl; LoadData alone uses a fixed content
			// URL with GET and a JSON content type.
			switch(reqData.reqType)
			{
			case NetRequestType.AuthenticateUser:
				remoteUrl = apiUrl + "/rc/au";
				break;
			case NetRequestType.CreateUser:
				remoteUrl = apiUrl + "/rc/cu";
				break;
			case NetRequestType.PostGame:
				remoteUrl = apiUrl + "/rc/pg";
				break;
			case NetRequestType.GetLeaderBoardData:
				remoteUrl = apiUrl + "/rc/glb";
				break;
			case NetRequestType.IAPPurchase:
				remoteUrl = apiUrl + "/rc/iap";
				break;
			case NetRequestType.ItemPurchase:
				remoteUrl = apiUrl + "/rc/sp";
				break;
			case NetRequestType.AppClose:
				remoteUrl = apiUrl + "/rc/ac";
				break;
            case NetRequestType.CompleteTutorial:
				remoteUrl = apiUrl + "/rc/ct";
				break;
			case NetRequestType.PushNotification:
				remoteUrl = apiUrl + "/rc/upa";
				break;
			case NetRequestType.SubmitName:
				remoteUrl = apiUrl + "/rc/en";
				break;
			case NetRequestType.CollectGameRewards:
				remoteUrl = apiUrl + "/rc/cp";
				break;
			case NetRequestType.FBAcceptRequest:
				remoteUrl = apiUrl + "/bb/fbar";
				break;
			case NetRequestType.FBLogin:
				remoteUrl = apiUrl + "/bb/fbl";
				break;
			case NetRequestType.FBLogout:
				remoteUrl = apiUrl + "/bb/fblo";
				break;
			case NetRequestType.FBSendRequest:
				remoteUrl = apiUrl + "/bb/fbsr";
				break;
			case NetRequestType.FBAccountUpdate:
				remoteUrl = apiUrl + "/bb/fbat";
				break;
			case NetRequestType.FBUpdateFriends:
				remoteUrl = apiUrl + "/bb/fbuf";
				break;
			case NetRequestType.UserVideoView:
				remoteUrl = apiUrl + "/bb/civv";
				break;
			case NetRequestType.LoadData:
				remoteUrl = "http://content.example/cl.json";
				apiReq.httpMethod = "GET";
				apiReq.contentType = "text/json";
				break;
			}
			
			apiReq.uri = new Uri(remoteUrl);
			Logger.log("URi = "+apiReq.uri);
			return apiReq;
		}

		// sends the request at the head of the queue, returns right away if the queue is empty
		private void processQueueHead()
		{
			ApiRequestData reqData;

			// Peek leaves a normal-priority request at the head until FinishRequest removes it. A
			// low-priority request is dequeued at once, and the next is signalled, so low-priority
			// requests are sent without waiting for each other.
			lock (queueApiRequestData)
			{
				if (queueApiRequestData.Count == 0)
				return;

				reqData = queueApiRequestData.Peek();
				if (reqData.isLowPriority) {
					// if low priority we don't bother retrying if they fail so we dequeue and continue
					queueApiRequestData.Dequeue();
					if (queueApiRequestData.Count > 0) {
						processReadyEvent.Set();
					}
				}
			}

			ApiRequest apiReq = createNewRequest(reqData);

			try
			{
				// The body is written synchronously on this worker thread; only the response is
				// awaited asynchronously.
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(apiReq.uri);
				request.Timeout = DefaultTimeout;
				request.Method = apiReq.httpMethod;
				request.ContentType = apiReq.contentType;
				request.ContentLength = apiReq.contentLength;
				apiReq.webRequest = request;

				// Raises the process-wide limit on concurrent connections per host.
				System.Net.ServicePointManager.DefaultConnectionLimit = 200;
				
				if (!string.IsNullOrEmpty(apiReq.postParams))
				{
					using (StreamWriter streamWriter = new StreamWriter(request.GetRequestStream()))
					{
						streamWriter.Write(apiReq.postParams);
						streamWriter.Flush();
						streamWriter.Close();
					}
				}

				// now we create some async action, RespCallback will invoke when done
				apiReq.reqState = ApiRequestState.Sent;
				// The state is set to Sent before the call begins, because both callbacks check it
				// under the lock. TimeoutCallback is registered on the call's wait handle with
				// executeOnlyOnce true, so it runs once: when the response arrives, or after
				// DefaultTimeout.
				IAsyncResult iar = request.BeginGetResponse(RespCallback, apiReq);
				// Register a delegate that is invoked when the response to this call is received
				ThreadPool.RegisterWaitForSingleObject(
					iar.AsyncWaitHandle,
					new WaitOrTimerCallback(TimeoutCallback), apiReq, DefaultTimeout, true);
			}
			catch (System.Net.WebException we)
			{
				// A failure while building or sending hands the exception to the caller through
				// queueCompleted. A normal-priority request stays at the queue head.
				lock(apiReq){
					apiReq.reqState = ApiRequestState.Exception;
				}
				Logger.logError("processQueueHead Web Exception raised: "+we.Status+"  "+we.Message+" "+we.ToString());
				ApiResult res = new ApiResult();
				res.status = we.Status;
				res.exception = we;
				reqData.result = res;
				lock (queueCompleted)
				{
					queueCompleted.Enqueue(reqData);
				}
			}
			catch (Exception e)
			{
				lock(apiReq){
					apiReq.reqState = ApiRequestState.Exception;
				}
				Logger.logError("processQueueHead Exception raised: "+e.Message+" "+e.ToString());
				ApiResult res = new ApiResult();
				res.exception = e;
				reqData.result = res;
				lock (queueCompleted)
				{
					queueCompleted.Enqueue(reqData);
				}
			} finally {
				// Runs on every path and replaces the thread this run used up.
				lock (queueWorkerThreads) {
					queueWorkerThreads.Enqueue (new Thread (processQueueHead));
				}
			}
		}
		
		//// result from post to server

		void RespCallback(IAsyncResult asynchronousResult)
		{
			// Runs on a thread-pool thread when the response is ready or the request has been
			// aborted.
			ApiRequest apiReq = (ApiRequest)asynchronousResult.AsyncState;
			lock (apiReq) {
				// If TimeoutCallback has already taken the send, EndGetResponse is still called to
				// close the operation; any exception it throws after Abort is logged and ignored.
				if (apiReq.reqState != ApiRequestState.Sent) {
					Logger.log ("responseCallback not running due to request state: " + apiReq.reqState);
					try {
						apiReq.webResponse = (HttpWebResponse)apiReq.webRequest.EndGetResponse (asynchronousResult);
					} catch (Exception e) {
						Logger.log ("RespCallback: caught exception while reqState != Sent and calling EndGetResponse: " + e.Message);
					}
					return;
				}
				apiReq.reqState = ApiRequestState.Sent;
			}

			// make sure that the timeout callback isn't running at the same time as this one
			try
			{
				// Starts the chain of reads that ReadCallBack continues.
				apiReq.webResponse = (HttpWebResponse)apiReq.webRequest.EndGetResponse(asynchronousResult);
				Stream streamResponse = apiReq.webResponse.GetResponseStream();
				apiReq.streamResponse = streamResponse;
				apiReq.readBuffer = new byte[ResponseBufferSize];
				apiReq.responseData = new StringBuilder();
				
				streamResponse.BeginRead(apiReq.readBuffer, 0, ResponseBufferSize, ReadCallBack, apiReq);
			} 
			catch (System.Net.WebException we)
			{
				// EndGetResponse also throws WebException for HTTP error statuses, so those reach
				// the caller with the exception's Status.
				lock(apiReq){
					apiReq.reqState = ApiRequestState.Exception;
				}
				Logger.logError("RespCallback Web Exception raised: "+we.Status+"  "+we.Message+" "+we.ToString());
				ApiResult res = new ApiResult();
				res.exception = we;
				res.status = we.Status;
				apiReq.reqData.result = res;
				lock (queueCompleted)
				{
					queueCompleted.Enqueue(apiReq.reqData);
				}
			}
		}


		/// <summary>
		/// Each call appends one chunk and starts the next read; a read that returns 0 bytes marks
		/// the end of the body.
		/// </summary>
		void ReadCallBack(IAsyncResult asynchronousResult)
		{
			ApiRequest apiReq = (ApiRequest)asynchronousResult.AsyncState;
			try
			{
				Stream streamResponse = apiReq.streamResponse;
				int read = streamResponse.EndRead(asynchronousResult);
				if (read > 0)
				{ 
					// Only the bytes actually read in this chunk are decoded and appended.
					apiReq.responseData.Append(Encoding.UTF8.GetString(apiReq.readBuffer, 0, read));
					streamResponse.BeginRead(apiReq.readBuffer, 0, ResponseBufferSize, ReadCallBack, apiReq);
					return;
				}
				else
				{
					streamResponse.Close();
					FinishRequest(apiReq);
				}
			}
			catch (System.Net.WebException we)
			{
				lock(apiReq){
					apiReq.reqState = ApiRequestState.Exception;
				}
				Logger.logError("ReadCallBack Web Exception raised: "+we.Status+"  "+we.Message+" "+we.ToString());
				ApiResult res = new ApiResult();
				res.exception = we;
				res.status = we.Status;
				apiReq.reqData.result = res;
				lock (queueCompleted)
				{
					queueCompleted.Enqueue(apiReq.reqData);
				}
			}
		}
		
		/// <summary>
		/// Runs on the thread of the final read.
		/// </summary>
		void FinishRequest(ApiRequest apiReq)
		{
			apiReq.webResponse.Close();
			int resultCode = 0;
			Dictionary<string, object> respJson = null;
			Exception parseError = null;
			string respString = apiReq.responseData.ToString();
			Logger.log("FinishRequest respString: "+respString);
			try
			{
				// Numbers come back as long, so "c" is unboxed as long and then narrowed: {"c":1}
				// gives resultCode 1. A failed parse, cast or lookup is stored as the result's
				// exception, while status below still reports Success.
				respJson = (Dictionary<string, object>)Json.Deserialize(respString);

				if (respJson.ContainsKey("c"))
				{
				resultCode = (int)((long)respJson["c"]);
				}
				Logger.log("resultCode: "+resultCode);
			} 
			catch	(Exception e)
			{
				parseError = e;
				Logger.log("Error parsing json from server");
			}
			ApiResult result = new ApiResult();
			result.respString = respString;
			result.resultCode = resultCode;
			result.jsonData = respJson;
			result.exception = parseError;
			// Success means the HTTP exchange completed; callers check exception and resultCode
			// for problems with the content.
			result.status = WebExceptionStatus.Success;
			apiReq.reqData.result = result;

			lock (queueCompleted)
			{
				queueCompleted.Enqueue(apiReq.reqData);
			}

			// processQueueHead already dequeued low-priority requests before sending them.
			if (apiReq.reqData.isLowPriority) {
				// we already removed from list
				return;
			}
			// A normal-priority request leaves the queue only here, after its result is queued,
			// and the next one is signalled if any remain.
			lock (queueApiRequestData) {
				// pop off top request and run it again
				queueApiRequestData.Dequeue();
			}
			if (queueApiRequestData.Count > 0){
				processReadyEvent.Set();
			}
		}
	
	}
