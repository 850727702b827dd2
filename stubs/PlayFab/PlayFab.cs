// Stand-in for the PlayFab client SDK and its game server: accounts, display names, user data, statistics and
// leaderboards, answered from what was stored. The server keeps its players in playfab.json in the data folder
// (beside data.json): read when first used, written after each change.
// Answers arrive at the start of the next frame, as a server's do. Statistics aggregate by maximum, as a leaderboard that keeps each player's best. Written for this project, not PlayFab's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using PlayFab.ClientModels;

namespace PlayFab
{
	public class PlayFabError
	{
		public string ErrorMessage;
		public string GenerateErrorReport() { return "PlayFab error: " + ErrorMessage; }
	}

	public static class PlayFabClientAPI
	{
		class Player
		{
			public string Id, CustomId, DisplayName;
			public Dictionary<string, string> Data = new Dictionary<string, string>();
			public Dictionary<string, int> Statistics = new Dictionary<string, int>();
		}

		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };
		static List<Player> stored;
		static Player current;

		static string FilePath { get { return Path.Combine(UnityEngine.Application.persistentDataPath, "playfab.json"); } }

		static List<Player> players
		{
			get
			{
				if (stored == null) stored = File.Exists(FilePath) ? JsonSerializer.Deserialize<List<Player>>(File.ReadAllText(FilePath), options) : new List<Player>();
				return stored;
			}
		}

		static void Store() { File.WriteAllText(FilePath, JsonSerializer.Serialize(players, options)); }

		/// <summary>For a test's own call only: forgets the server in memory and logs out; the next call reads the data folder's file.</summary>
		public static void ResetForTest() { stored = null; current = null; }

		static void Answer<T>(Action<T> callback, T result)
		{
			if (callback != null) UnityEngine.Engine.NextFrame(() => callback(result));
		}

		/// <summary>
		/// Without a login this stub reports the error through onError on the next frame, whereas
		/// the PlayFab SDK throws an exception at the call.
		/// </summary>
		static bool LoggedIn(Action<PlayFabError> onError)
		{
			if (current == null) Answer(onError, new PlayFabError { ErrorMessage = "not logged in" });
			return current != null;
		}

		public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> onSuccess, Action<PlayFabError> onError)
		{
			var player = players.Find(p => p.CustomId == request.CustomId);
			if (player == null && !request.CreateAccount) { Answer(onError, new PlayFabError { ErrorMessage = "account not found" }); return; }
			bool created = player == null;
			if (created)
			{
				int n = players.Count + 1;
				while (players.Exists(p => p.Id == n.ToString("X16"))) n++;
				players.Add(player = new Player { Id = n.ToString("X16"), CustomId = request.CustomId });
				Store();
			}
			current = player;
			Answer(onSuccess, new LoginResult { PlayFabId = player.Id, NewlyCreated = created });
		}

		public static void GetAccountInfo(GetAccountInfoRequest request, Action<GetAccountInfoResult> onSuccess, Action<PlayFabError> onError)
		{
			if (!LoggedIn(onError)) return;
			Answer(onSuccess, new GetAccountInfoResult { AccountInfo = new UserAccountInfo { PlayFabId = current.Id, TitleInfo = new UserTitleInfo { DisplayName = current.DisplayName } } });
		}

		public static void UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request, Action<UpdateUserTitleDisplayNameResult> onSuccess, Action<PlayFabError> onError)
		{
			if (!LoggedIn(onError)) return;
			// This stub stores any name, empty or long, and lets two players share it; the PlayFab
			// service rejects names outside 3 to 25 characters and names already taken.
			current.DisplayName = request.DisplayName;
			Store();
			Answer(onSuccess, new UpdateUserTitleDisplayNameResult { DisplayName = request.DisplayName });
		}

		public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> onSuccess, Action<PlayFabError> onError)
		{
			if (!LoggedIn(onError)) return;
			foreach (var pair in request.Data) current.Data[pair.Key] = pair.Value;
			Store();
			Answer(onSuccess, new UpdateUserDataResult());
		}

		public static void GetUserData(GetUserDataRequest request, Action<GetUserDataResult> onSuccess, Action<PlayFabError> onError)
		{
			if (!LoggedIn(onError)) return;
			// Another player's data comes back whole here; PlayFab returns only the records that
			// player made public.
			var player = string.IsNullOrEmpty(request.PlayFabId) ? current : players.Find(p => p.Id == request.PlayFabId);
			if (player == null) { Answer(onError, new PlayFabError { ErrorMessage = "player not found" }); return; }
			var data = new Dictionary<string, UserDataRecord>();
			foreach (var pair in player.Data)
				if (request.Keys == null || request.Keys.Contains(pair.Key)) data[pair.Key] = new UserDataRecord { Value = pair.Value };
			Answer(onSuccess, new GetUserDataResult { Data = data });
		}

		public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request, Action<UpdatePlayerStatisticsResult> onSuccess, Action<PlayFabError> onError)
		{
			if (!LoggedIn(onError)) return;
			foreach (var s in request.Statistics)
			{
				int old;
				current.Statistics[s.StatisticName] = current.Statistics.TryGetValue(s.StatisticName, out old) ? Math.Max(old, s.Value) : s.Value;
			}
			Store();
			Answer(onSuccess, new UpdatePlayerStatisticsResult());
		}

		static List<PlayerLeaderboardEntry> Board(string statistic)
		{
			int position = 0;
			return players.Where(p => p.Statistics.ContainsKey(statistic))
				.OrderByDescending(p => p.Statistics[statistic]).ThenBy(p => p.Id)
				.Select(p => new PlayerLeaderboardEntry { PlayFabId = p.Id, DisplayName = p.DisplayName, StatValue = p.Statistics[statistic], Position = position++ })
				.ToList();
		}

		public static void GetLeaderboard(GetLeaderboardRequest request, Action<GetLeaderboardResult> onSuccess, Action<PlayFabError> onError)
		{
			if (!LoggedIn(onError)) return;
			// MaxResultsCount has no upper limit here, while PlayFab allows at most 100.
			var board = Board(request.StatisticName).Skip(request.StartPosition).Take(request.MaxResultsCount ?? 10).ToList();
			Answer(onSuccess, new GetLeaderboardResult { Leaderboard = board });
		}

		public static void GetLeaderboardAroundPlayer(GetLeaderboardAroundPlayerRequest request, Action<GetLeaderboardAroundPlayerResult> onSuccess, Action<PlayFabError> onError)
		{
			if (!LoggedIn(onError)) return;
			var board = Board(request.StatisticName);
			int count = request.MaxResultsCount ?? 10;
			int me = Math.Max(0, board.FindIndex(e => e.PlayFabId == current.Id));
			int start = Math.Max(0, Math.Min(me - count / 2, board.Count - count));
			Answer(onSuccess, new GetLeaderboardAroundPlayerResult { Leaderboard = board.Skip(start).Take(count).ToList() });
		}
	}
}

namespace PlayFab.ClientModels
{
	public class LoginWithCustomIDRequest { public string CustomId; public bool CreateAccount; }
	public class LoginResult { public string PlayFabId; public bool NewlyCreated; }
	public class GetAccountInfoRequest { }
	public class UserTitleInfo { public string DisplayName; }
	public class UserAccountInfo { public string PlayFabId; public UserTitleInfo TitleInfo; }
	public class GetAccountInfoResult { public UserAccountInfo AccountInfo; }
	public class UpdateUserTitleDisplayNameRequest { public string DisplayName; }
	public class UpdateUserTitleDisplayNameResult { public string DisplayName; }
	public class UpdateUserDataRequest { public Dictionary<string, string> Data; }
	public class UpdateUserDataResult { }
	public class GetUserDataRequest { public string PlayFabId; public List<string> Keys; }
	public class UserDataRecord { public string Value; }
	public class GetUserDataResult { public Dictionary<string, UserDataRecord> Data; }
	public class StatisticUpdate { public string StatisticName; public int Value; }
	public class UpdatePlayerStatisticsRequest { public List<StatisticUpdate> Statistics; }
	public class UpdatePlayerStatisticsResult { }
	public class PlayerLeaderboardEntry { public string DisplayName; public string PlayFabId; public int Position; public int StatValue; }
	public class GetLeaderboardRequest { public string StatisticName; public int StartPosition; public int? MaxResultsCount; }
	public class GetLeaderboardResult { public List<PlayerLeaderboardEntry> Leaderboard; }
	public class GetLeaderboardAroundPlayerRequest { public string StatisticName; public int? MaxResultsCount; }
	public class GetLeaderboardAroundPlayerResult { public List<PlayerLeaderboardEntry> Leaderboard; }
}
