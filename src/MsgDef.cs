/// <summary>
/// The command numbers of the messages between the client and the game server.
/// </summary>
public enum MsgDef
{
	CMD_LOGIN = 1,
	CMD_REGISTER = 2,
	CMD_GAMELIST = 8,
	CMD_SERVERLIST = 9,
	CMD_ASSET_CHG = 10,
	CMD_ROOM_ENTER = 31,
	CMD_ROOM_BACKLOBBY = 32,
	CMD_GAME_MESSAGE = 40,
	CMD_ROOM_DATA = 41,
	CMD_QUERY_CURRENTFIXROOM = 46,
	CMD_QUERY_RULES_NEWS = 66,
	CMD_GET_URL_AD = 83,
	CMD_LANGUAGE_CHOOSE = 102
}
