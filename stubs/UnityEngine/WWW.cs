// Stands in for the Unity engine (part 13): WWW and WWWForm, real HTTP requests.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// An HTTP request sent at construction (POST with the form's fields, GET without a form).
	/// A coroutine that yields it waits until the reply came; text is the reply body, "" on error.
	/// </summary>
	public class WWW
	{
		private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		private readonly Task<string> request;

		/// <summary>Sends a GET request.</summary>
		public WWW(string url) { request = Send(url, null); }

		/// <summary>Sends a POST request with the form's fields.</summary>
		public WWW(string url, WWWForm form) { request = Send(url, form); }

		/// <summary>True once the reply (or an error) came.</summary>
		public bool isDone { get { return request.IsCompleted; } }

		/// <summary>Stand-in extra: waits (in real time) until the reply came, so that the simulated clock
		/// does not run on without it; true then.</summary>
		internal bool WaitReply() { request.Wait(); return true; }

		/// <summary>The reply body; "" on error or while not done.</summary>
		public string text { get { return request.IsCompleted ? request.Result : ""; } }

		/// <summary>Form-encodes a string (spaces become "+").</summary>
		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }

		private static async Task<string> Send(string url, WWWForm form)
		{
			try
			{
				HttpResponseMessage reply = form is null
					? await client.GetAsync(url).ConfigureAwait(false)
					: await client.PostAsync(url, new FormUrlEncodedContent(form.fields)).ConfigureAwait(false);
				if (!reply.IsSuccessStatusCode) return "";
				return await reply.Content.ReadAsStringAsync().ConfigureAwait(false);
			}
			catch (Exception)
			{
				return "";
			}
		}
	}

	/// <summary>
	/// Fields of a form to POST.
	/// </summary>
	public class WWWForm
	{
		/// <summary>The fields in order.</summary>
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		/// <summary>Adds an integer field.</summary>
		public void AddField(string fieldName, int i) { fields.Add(new KeyValuePair<string, string>(fieldName, i.ToString())); }
	}
}
