// Stand-in for the Android Java class com.dorrorix.KakaoManager (the Kakao sign-in plugin): one local test user with a few friends, answered through the game's KakaoManager callbacks on the next frame.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace com.dorrorix
{
	[AndroidJavaStandIn("com.dorrorix.KakaoManager")]
	public class KakaoManager
	{
		public class User
		{
			public long id;
			public string nickname;
			public string profileImageUrl;
			public bool messageBlocked;
			public bool supportedDevice = true;
			public bool appUser;
		}

		// The object that receives the answers (the game's KakaoManager).
		public static string callbackObject = "KakaoManager";

		// The device's Kakao account and its friends (the host may change them).
		public static User testUser = new User { id = 1000001, nickname = "TestUser", profileImageUrl = "http://127.0.0.1/profile/1000001.png" };
		public static List<User> friends = new List<User>
		{
			new User { id = 1000002, nickname = "Friend One", profileImageUrl = "http://127.0.0.1/profile/1000002.png", appUser = true },
			new User { id = 1000003, nickname = "Friend Two", profileImageUrl = "http://127.0.0.1/profile/1000003.png", appUser = true },
			new User { id = 1000004, nickname = "FriendThree", profileImageUrl = "http://127.0.0.1/profile/1000004.png" },
			new User { id = 1000005, nickname = "FriendFour", profileImageUrl = "http://127.0.0.1/profile/1000005.png" },
			new User { id = 1000006, nickname = "FriendFive", profileImageUrl = "http://127.0.0.1/profile/1000006.png", supportedDevice = false }
		};

		// Whether the game is signed in to the account.
		public static bool signedIn;

		static KakaoManager current;

		public static KakaoManager getInstance()
		{
			if (current == null)
				current = new KakaoManager();
			return current;
		}

		static void answer(string method, string text)
		{
			UnitySendMessageQueue.Send(callbackObject, method, text);
		}

		static void signIn()
		{
			signedIn = true;
			answer("onReceiveAccessToken", "access-token-" + testUser.id);
			answer("onReceiveRefreshToken", "refresh-token-" + testUser.id);
		}

		public void init(string clientId, string clientSecret, string redirectUri, string accessToken, string refreshToken, bool isSandbox)
		{
			Debug.Log("KakaoManager(java).init: client " + clientId + (isSandbox ? " (sandbox)" : string.Empty));
			// A saved token is a session that still holds.
			if (!string.IsNullOrEmpty(accessToken))
				signedIn = true;
		}

		public bool isAuthenticated()
		{
			return signedIn;
		}

		public void login()
		{
			signIn();
			answer("onLogin", string.Empty);
		}

		public void localUser()
		{
			if (!signedIn)
				signIn();
			answer("onLoadLocalUser", localUserJson());
		}

		public void refreshLocalUser()
		{
			if (signedIn)
				answer("onRefreshLocalUser", localUserJson());
			else
				answer("onRefreshLocalUserFailed", string.Empty);
		}

		public void getFriends()
		{
			if (!signedIn)
			{
				answer("onGetFriendsFailed", string.Empty);
				return;
			}
			foreach (User f in friends)
				if (f.appUser)
					answer("onReceiveAppFriend", friendJson(f));
			answer("onLoadAppFriends", string.Empty);
			foreach (User f in friends)
				if (!f.appUser)
					answer("onReceiveFriend", friendJson(f));
			answer("onLoadFriends", string.Empty);
		}

		// type is the game's message type: 0 ticket, 1 invitation, 2 message.
		public void sendMessage(string id, string msg, int type, string templateId, string executeUrl, string image, string senderNick, string score)
		{
			Debug.Log("KakaoManager(java).sendMessage to " + id + " (type " + type + ", template " + templateId + "): " + msg);
			if (!signedIn)
			{
				answer(type == 0 ? "onSentTicketFailed" : type == 1 ? "onSentInvitationFailed" : "onSentMessageFailed", "-10");
				return;
			}
			if (type == 0)
				answer("onSentTicket", string.Empty);
			else if (type == 1)
				answer("onSentInvitation", id);
			else
				answer("onSentMessage", string.Empty);
		}

		public void logout()
		{
			signedIn = false;
			answer("onLogout", string.Empty);
		}

		public void unregister()
		{
			signedIn = false;
			answer("onUnregister", string.Empty);
		}

		public void clearRegistration()
		{
			answer("onClearRegistration", string.Empty);
		}

		public void sendPaymentInfo(string platform, string price, string currency)
		{
			Debug.Log("KakaoManager(java).sendPaymentInfo: " + platform + " " + price + " " + currency);
			answer("onSendPaymentInfoComplete", string.Empty);
		}

		public void postStory(string imagePath, string defaultBody)
		{
			Debug.Log("KakaoManager(java).postStory: " + imagePath + " " + defaultBody);
			answer("onPostStoryComplete", string.Empty);
		}

		public static void showCaulySquareOfferwall()
		{
			Debug.Log("KakaoManager(java).showCaulySquareOfferwall");
		}

		public static void showCaulySquareDisplayAd()
		{
			Debug.Log("KakaoManager(java).showCaulySquareDisplayAd");
		}

		public static void showCaulySquareCloseAd()
		{
			Debug.Log("KakaoManager(java).showCaulySquareCloseAd");
		}

		static string localUserJson()
		{
			StringBuilder sb = new StringBuilder("{\"status\":0");
			appendUser(sb, testUser);
			return sb.Append('}').ToString();
		}

		static string friendJson(User f)
		{
			StringBuilder sb = new StringBuilder("{\"friend_nickname\":\"\"");
			appendUser(sb, f);
			if (!f.appUser)
				sb.Append(",\"supported_device\":").Append(f.supportedDevice ? "true" : "false");
			return sb.Append('}').ToString();
		}

		static void appendUser(StringBuilder sb, User u)
		{
			sb.Append(",\"user_id\":").Append(u.id);
			sb.Append(",\"nickname\":").Append(quote(u.nickname));
			sb.Append(",\"profile_image_url\":").Append(quote(u.profileImageUrl));
			sb.Append(",\"hashed_talk_user_id\":").Append(quote("HASHED" + u.id));
			sb.Append(",\"message_blocked\":").Append(u.messageBlocked ? "true" : "false");
		}

		static string quote(string s)
		{
			StringBuilder sb = new StringBuilder("\"");
			foreach (char c in s ?? string.Empty)
			{
				if (c == '"' || c == '\\')
					sb.Append('\\').Append(c);
				else if (c < ' ')
					sb.Append("\\u").Append(((int)c).ToString("x4"));
				else
					sb.Append(c);
			}
			return sb.Append('"').ToString();
		}
	}
}
