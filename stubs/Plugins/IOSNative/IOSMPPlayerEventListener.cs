// Stand-in for iOS Native's IOSMPPlayerEventListener: the movie player's open and close events (no movie player opens here).
using System;

public static class IOSMPPlayerEventListener
{
	public static event Action OnIOSMPPlayerOpen;
	public static event Action OnIOSMPPlayerClose;
}
