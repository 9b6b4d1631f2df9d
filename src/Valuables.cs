/*
 * Collects shared game settings on one component as public constants and static fields: level
 * limit, grid cell size, timings, object tags, scene names, preference keys, item costs and coin
 * rewards, plus enums for click actions, game state, jewel power and items. Const members are
 * fixed when compiled, while static fields can be reassigned at run time, and every reader sees
 * the change.
 */
using UnityEngine;

public class Valuables : MonoBehaviour {
	public enum Do {
		CLICK,
		JEWELPROCESS,
		CHECKNOMORE,
	};
	public const int MaxLevel = 48;
	public const string AssetPath = "Assets/Resources/Maps/";
	public const float cellSize = 0.59f;
	/// <summary>
	/// Static arrays stay mutable, so writing one element changes it for every reader.
	/// </summary>
	public static string[] CrashTrigger = {"vang","trang","xanhla","lam","tim","do"};
	public static Vector3 JewelEffectPosition = new Vector3(0.0f,0.052f,-0.2f);
	public static Vector3 JewelCrashPos = new Vector3(0,0,-0.2f);
	public static Vector3 ScorePos = new Vector3(0,0,-2.1f);
	public static Vector3 EffectInsideObjPos = new Vector3(0,0,-0.01f);
	public const float basePosY = 4.8f;
	public const float SWAPTIME = 0.16f;
	public const float MOVETIME = 0.23f;
	public const string JEWELTAG = "Jewel";
	public const string ITEMTAG = "Item";
	public const string ICETAG = "Effect";
	public const string CELLTAG = "Cell";
	public enum GameState {
		DELAY,
		PREPARE,
		PLAYING,
		PAUSE,
		WIN,
		LOSE,
		ITEMUSING,
		RATE,
		INVITE,
		SHOPPING,
		WARNING,
		GETFREECOIN,
		BUYCOIN,
		VIDEOADS,
	};
	public const float DROPWAITTIME = .5f;
	public enum JewelPower{
		NOMAL,
		BOOM,
		LIGHTING,
		MAGIC,
		FREEZEBOOM,
	};
	public const float PREPAREMOVETIME = .5f;
	public const float DELAYNEXTCLICK = 0.05f;
	public const int SBirdCondition = 54;
	public const float SBFLYTIME = 1.2f;
	public const float SUPPORTTIME = 5f;
	public enum Item{
		SUPERBIRD,
		HAMMER,
		BOOM,
		SPIRAL,
		ROCKET
	};
	public static int WINCOUNT;
	public const float DROPSPEED = 5f;
	public static float POPUP_DELAY_TIME = .5f;
	/// <summary>
	/// Holds four keys against five Item members, in enum order from HAMMER, so HAMMER (value 1)
	/// lines up with index 0.
	/// </summary>
	public static string[] KEYITEM = {"hammer","boom","spiral","rocket"};
	public static int GAMETARGET = 0;
	public static string SCENE_PLAY = "PlayScene";
	public static string SCENE_HOME = "LoadingScene";
	public static string SCENE_SELECTMAP = "MapScene";
	public static string SCENE_PRELOAD = "Preload";
	public const string KEY_INSTALL = "installed-";
	public static string KEY_RATE = "RATE";
	public static string KEY_COIN = "gold";
	public const float BONUSPOSY = 0.2f;
	public static int COST_BOOM = 50;
	public static int COST_ROCKET = 100;
	public static int COST_HAMMER = 40;
	public static int COST_MAGIC = 100;
	public static int FREECOIN_RATING = 0;
	public static int FREECOIN_INSTALL_APP = 0;
	public static int VIDEOSHOWCOUNT = 5;
	public static int FREECOIN_WATCH_VIDEO = 0;
	/// <summary>
	/// Level rewards rise 1, 3, 5 with stars; the rating, install and video rewards start at zero.
	/// </summary>
	public static int FREECOIN_LEVEL_PASS_1_STAR = 1;
	public static int FREECOIN_LEVEL_PASS_2_STARS = 3;
	public static int FREECOIN_LEVEL_PASS_3_STARS = 5;
	public const string GETFREECOIN_CATELORY = "Get Free Coins";
	public const string SHOP_CATELORY = "Shop";
	public const string FULLSCREEN_CATELORY = "Fullscreen click";
	public const string SOCIAL_CATELORY = "Social";
	public static string POPUP_SHOW_ANIMATION = "ShowPopup";
	public static string POPUP_HIDE_ANIMATION = "HidePopup";
}
