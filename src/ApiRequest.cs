/*
 * Holds the state of one HTTP send: the built URI and body, the live request and response objects,
 * the read buffer with the text gathered so far, and the send's lifecycle state.
 */
using System;
using System.Net;
using System.IO;
using System.Text;
using System.Security.Cryptography;

	class ApiRequest
	{
		public Uri uri;
		public string httpMethod = "POST";
		public string contentType = "application/x-www-form-urlencoded";
		public string postParams;
		public byte[] readBuffer;
		public HttpWebRequest webRequest;
		public HttpWebResponse webResponse;
		public Stream streamResponse;
		public StringBuilder responseData;
		public ApiRequestState reqState;
		public ApiRequestData reqData;
		public int contentLength;

		public delegate void ReadDataComplectedEventHandler(ApiResult result);
	}
