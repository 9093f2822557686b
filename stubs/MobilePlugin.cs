// Stand-in for the mobile plugin that the game calls for sign-in (Google Play, Game Center),
// leaderboards, achievements, cloud save, sharing and native pop-ups. No service is reached: each
// call prints what it got, and only what a later call reads is kept.
using System;
using System.Collections.Generic;
using UnityEngine;

public class CEvent
{
	public EventDispatcher dispatcher;
	public object data;
}

public class EventDispatcher
{
	private List<KeyValuePair<string, Delegate>> listeners = new List<KeyValuePair<string, Delegate>>();

	public void addEventListener(string name, Action handler)
	{
		listeners.Add(new KeyValuePair<string, Delegate>(name, handler));
	}

	public void addEventListener(string name, Action<CEvent> handler)
	{
		listeners.Add(new KeyValuePair<string, Delegate>(name, handler));
	}

	public void removeEventListener(string name, Action<CEvent> handler)
	{
		listeners.RemoveAll(l => l.Key == name && l.Value.Equals(handler));
	}

	public void dispatch(string name, object data = null)
	{
		CEvent e = new CEvent { dispatcher = this, data = data };
		foreach (KeyValuePair<string, Delegate> l in listeners.ToArray())
			if (l.Key == name)
			{
				if (l.Value is Action)
					((Action)l.Value)();
				else
					((Action<CEvent>)l.Value)(e);
			}
	}
}

public class SA_Singleton<T> : EventDispatcher where T : class, new()
{
	private static T _instance;

	public static T instance
	{
		get
		{
			if (_instance == null)
				_instance = new T();
			return _instance;
		}
	}
}

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	public static GPConnectionState state;

	/// <summary>
	/// The connection succeeds at once inside this call, with no sign-in screen. On a device,
	/// Google Play Games sign-in finishes later, after the player's consent.
	/// </summary>
	public void connect()
	{
		state = GPConnectionState.STATE_CONNECTED;
		Console.WriteLine("[GooglePlay] connected");
	}
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	public void submitScore(string leaderboard, int score)
	{
		Console.WriteLine("[GooglePlay] submitScore " + leaderboard + " " + score);
	}

	public void incrementAchievement(string achievement, int points)
	{
		Console.WriteLine("[GooglePlay] incrementAchievement " + achievement + " " + points);
	}

	public void reportAchievement(string achievement)
	{
		Console.WriteLine("[GooglePlay] reportAchievement " + achievement);
	}

	public void showLeaderBoardsUI()
	{
		Console.WriteLine("[GooglePlay] showLeaderBoardsUI");
	}

	public void showLeaderBoard(string leaderboard)
	{
		Console.WriteLine("[GooglePlay] showLeaderBoard " + leaderboard);
	}

	public void showAchievementsUI()
	{
		Console.WriteLine("[GooglePlay] showAchievementsUI");
	}
}

public static class GameCenterManager
{
	public static EventDispatcher dispatcher = new EventDispatcher();
	public static bool IsPlayerAuthed;
	public static List<string> achievements = new List<string>();

	/// <summary>
	/// The player is signed in at once here, and the authenticated event fires before init returns,
	/// so listeners must be added beforehand. On iOS, Game Center reports authentication
	/// asynchronously, after init has returned.
	/// </summary>
	public static void init()
	{
		IsPlayerAuthed = true;
		Console.WriteLine("[GameCenter] player authenticated");
		dispatcher.dispatch("game_center_player_authenticated");
	}

	public static void registerAchievement(string achievement)
	{
		achievements.Add(achievement);
	}

	public static void reportScore(int score, string leaderboard)
	{
		Console.WriteLine("[GameCenter] reportScore " + leaderboard + " " + score);
	}

	public static void submitAchievement(float percent, string achievement)
	{
		Console.WriteLine("[GameCenter] submitAchievement " + achievement + " " + percent);
	}

	public static void showLeaderBoards()
	{
		Console.WriteLine("[GameCenter] showLeaderBoards");
	}

	public static void showLeaderBoard(string leaderboard)
	{
		Console.WriteLine("[GameCenter] showLeaderBoard " + leaderboard);
	}

	public static void showAchievements()
	{
		Console.WriteLine("[GameCenter] showAchievements");
	}
}

// Dispatches "state_loaded" with the slot's bytes (none: empty) when a load is asked for.
public class GoogleCloudManager : SA_Singleton<GoogleCloudManager>
{
	private Dictionary<int, byte[]> slots = new Dictionary<int, byte[]>();

	public void updateState(int slot, byte[] data)
	{
		slots[slot] = data;
		Console.WriteLine("[GoogleCloud] updateState slot " + slot + ", " + data.Length + " bytes");
	}

	public void loadState(int slot)
	{
		byte[] data;
		slots.TryGetValue(slot, out data);
		Console.WriteLine("[GoogleCloud] loadState slot " + slot);
		dispatch("state_loaded", data ?? new byte[0]);
	}

	public void deleteState(int slot)
	{
		slots.Remove(slot);
		Console.WriteLine("[GoogleCloud] deleteState slot " + slot);
	}
}

// Dispatches "data_loaded" with the key's string (none: null) when it is asked for.
public class iCloudManager : SA_Singleton<iCloudManager>
{
	private Dictionary<string, string> strings = new Dictionary<string, string>();

	public void setString(string key, string value)
	{
		strings[key] = value;
		Console.WriteLine("[iCloud] setString " + key + " " + value);
	}

	public void requestDataForKey(string key)
	{
		string value;
		strings.TryGetValue(key, out value);
		Console.WriteLine("[iCloud] requestDataForKey " + key);
		dispatch("data_loaded", value);
	}
}

public static class AndroidSocialGate
{
	public static void StartShareIntent(string caption, string message, string target)
	{
		StartShareIntent(caption, message, null, target);
	}

	public static void StartShareIntent(string caption, string message, Texture2D image = null, string target = "")
	{
		Console.WriteLine("[AndroidSocialGate] share \"" + caption + "\" \"" + message + "\"" + (image == null ? "" : " with image") + " to " + (target == "" ? "any app" : target));
	}
}

public class IOSSocialManager : SA_Singleton<IOSSocialManager>
{
	public void ShareMedia(string text, Texture2D image = null)
	{
		Console.WriteLine("[IOSSocial] share \"" + text + "\"" + (image == null ? "" : " with image"));
	}

	public void FacebookPost(string text, Texture2D image = null)
	{
		Console.WriteLine("[IOSSocial] Facebook \"" + text + "\"" + (image == null ? "" : " with image"));
	}

	public void TwitterPost(string text, Texture2D image = null)
	{
		Console.WriteLine("[IOSSocial] Twitter \"" + text + "\"" + (image == null ? "" : " with image"));
	}
}

public static class AndroidRateUsPopUp
{
	public static void Create(string title, string message, string url)
	{
		Console.WriteLine("[Android] rate popup " + title + ": " + message + " " + url);
	}
}

public static class IOSRateUsPopUp
{
	public static void Create()
	{
		Console.WriteLine("[iOS] rate popup");
	}
}

public static class AndroidNotificationManager
{
	public static void ShowToastNotification(string message)
	{
		Console.WriteLine("[Android] toast " + message);
	}
}

public static class AndroidNative
{
	public static void ShowToastNotification(string message)
	{
		Console.WriteLine("[Android] toast " + message);
	}
}

public static class IOSNativePopUpManager
{
	public static void showMessage(string title, string message)
	{
		Console.WriteLine("[iOS] popup " + title + ": " + message);
	}
}

public enum IOSDialogResult { YES, NO }

public enum AndroidDialogResult { YES, NO }

// The dialog on screen is kept in current; the host answers it by dispatching "complete" with the
// chosen result as an int.
public class IOSDialog : EventDispatcher
{
	public static IOSDialog current;

	public static IOSDialog Create(string title, string message)
	{
		Console.WriteLine("[iOS] dialog " + title + ": " + message);
		return current = new IOSDialog();
	}
}

public class AndroidDialog : EventDispatcher
{
	public static AndroidDialog current;

	public static AndroidDialog Create(string title, string message)
	{
		Console.WriteLine("[Android] dialog " + title + ": " + message);
		return current = new AndroidDialog();
	}
}
