namespace Sh
{
  /// <summary>
  /// The actions a local notification carries as "action|id": a tap on it moves the camera to the
  /// room, unit or auto-clicker with that id (PushNotificationClicked).
  /// </summary>
  public static partial class PushNotificationsManager
  {
    public const string ActionShowRoom = "show_room";
    public const string ActionShowUnit = "show_unit";
    public const string ActionShowAutoClicker = "show_auto_clicker";
  }
}
