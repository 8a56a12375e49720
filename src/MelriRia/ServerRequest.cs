using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// A request to the game's server: the fields are posted as a form to GameConfig's SERVER_URL
	/// followed by the route, and the reply's text comes back on the main thread.
	/// </summary>
	public class ServerRequest
	{
		public delegate void OnCompletion(ServerResponse serverResponse);

		public delegate void OnFailure(ServerResponse serverResponse);

		private static ServerRequestRunner runner;

		private readonly WWWForm form = new WWWForm();

		public static ServerRequest createRequest()
		{
			return new ServerRequest();
		}

		public void addField(string key, string value)
		{
			form.AddField(key, value);
		}

		public void addField(string key, int value)
		{
			form.AddField(key, value);
		}

		public void addFields(Dictionary<string, string> fields)
		{
			if (fields == null)
			{
				return;
			}
			foreach (KeyValuePair<string, string> field in fields)
			{
				form.AddField(field.Key, field.Value);
			}
		}

		public void sendRequest(string route, OnCompletion onCompletion)
		{
			sendRequest(route, onCompletion, null);
		}

		/// <summary>
		/// Completion gets a reply with no error; a failure (no answer, or an HTTP error) goes to
		/// onFailure when one is given, and is only logged otherwise.
		/// </summary>
		public void sendRequest(string route, OnCompletion onCompletion, OnFailure onFailure)
		{
			if (runner == null)
			{
				runner = new GameObject("ServerRequests").AddComponent<ServerRequestRunner>();
			}
			runner.StartCoroutine(send(GameConfig.data.SERVER_URL + route, onCompletion, onFailure));
		}

		private IEnumerator send(string url, OnCompletion onCompletion, OnFailure onFailure)
		{
			WWW www = new WWW(url, form);
			yield return www;
			ServerResponse response = new ServerResponse(www.text, www.error);
			if (string.IsNullOrEmpty(response.error))
			{
				if (onCompletion != null)
				{
					onCompletion(response);
				}
			}
			else if (onFailure != null)
			{
				onFailure(response);
			}
			else
			{
				LogManager.sharedManager.LogWarnning("Server request failed: " + url + " " + response.error);
			}
		}

		/// <summary>
		/// Runs the requests' coroutines.
		/// </summary>
		private class ServerRequestRunner : MonoBehaviour
		{
		}
	}
}
