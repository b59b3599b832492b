/*
 * Keeps English message texts as public static strings that other code reads by name; they are
 * mutable fields rather than constants.
 */
using UnityEngine;

public class StringDic {

    public static string SID_MSG_GO_GOLDSHOP = "You don't have enough Gold. Do you want go Shop?";
    public static string SID_MSG_GO_CASHSHOP = "You don't have enough Cash. Do you want go Shop?";
    public static string SID_MSG_NO_CASH = "You enough not cash";
    public static string SID_MSG_HAVE_COS = "You no have costume. Can't start the game";
	public static string SID_MSG_WANT_QUIT = "Are you sure Exit the game?";

}
