/// <summary>
/// A notice for the user (UserInfo.notices): main_controller shows content once per day of day.
/// </summary>
[System.Serializable]
public class NetNotice {
	public int noticeId;
	public int noticeType;
	public string content;
	public int day;
}
