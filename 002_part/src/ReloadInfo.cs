/// <summary>
/// What is kept on the client until it reaches the server: story reward gold (game_info.SaveGold).
/// </summary>
[System.Serializable]
public class ReloadInfo {
	public int addGold = 0;
}
