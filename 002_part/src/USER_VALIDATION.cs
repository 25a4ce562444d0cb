/// <summary>
/// Account kinds as the server takes them; the values are game_info's ID_TYPE_ values.
/// </summary>
public enum USER_VALIDATION {
	ACCOUNT = 1,
	GUEST = 3
}
