// Stand-in for Unity's ad plug-in (UnityEngine.Advertisements): no ad service is reached; Show
// plays a stand-in video and reports its result.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;
		/// <summary>The result of the next video only; a test sets it for its own call.</summary>
		public static ShowResult nextResult = ShowResult.Finished;

		public static bool isSupported { get { return true; } }
		public static void Initialize(string gameId) { initialized = true; }
		public static bool IsReady() { return initialized; }

		public static void Show(string placementId, ShowOptions showOptions)
		{
			ShowResult result = nextResult;
			nextResult = ShowResult.Finished;
			Console.WriteLine("Video ad: " + result);
			showOptions?.resultCallback?.Invoke(result);
		}
	}
}
