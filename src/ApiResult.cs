/*
 * Outcome passed to a request's handler; status stays UnknownError unless the path that builds the
 * result sets it.
 */
using System;
using System.Net;
using System.Collections.Generic;

	public class ApiResult
	{
		public int resultCode;
		public string respString;
		public Dictionary<string, object> jsonData;
		public Exception exception;
		public WebExceptionStatus status = WebExceptionStatus.UnknownError;
	}
