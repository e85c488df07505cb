/*
 * 設定値を羅列する場所
 *
 * 設定用のスクリプトとして用意する。
 */
using bririlin.common.cfg;

namespace cfg
{
	/// <summary>
	/// All settings are static, and the static constructor below assigns them once, before the
	/// first access to any static field. The const fields are compile-time and are not set there.
	/// </summary>
	public class MyConfig:Config
	{
		/// <summary>
		/// サーバ機能を使う場合はtrue
		/// 使わない場合はfalse
		/// </summary>
		public const bool USE_BRIRILIN_SERVICE = false;		
		/// <summary>
		/// 有効期限を使う場合はtrue
		/// 不要の場合はfalse
		/// </summary>
		public const bool VARIDITY_PERIOD_ENABLE = true;
		/// <summary>
		/// ゲームパッドを利用する場合はtrue
		/// </summary>
		public const bool USE_GAME_PAD = false;
		/// <summary>
		///TwitterのURL
		/// </summary>
		public const string KAIROKUN_TWITTER_URL = "https://twitter.com/example_account";
		/// <summary>
		/// ブレンドの強度
		/// </summary>
		public const int BREND_ALPHA = 128;

		/** アプリ種別 0:ドコモ 1:ｑｒｉｏｃｉｔｙ 2:アンドロイドマーケット版 99:共通*/
		public static int APPLI_TYPE;
		/** デバッグコンパイル */
		public static bool DEBUG;
		/** PlayThroughWindows向けのコンパイル  */
		public static bool PTW;
		/**時間計測 */
		public static bool COUNT_ENABLE;//自動でデバッグと同じになる
		/**ログ出力 */
		public static bool PRINT;
		/**未使用チェック*/
		public static bool USE_UNUSE_CHECK;
		/** 言語設定 -1:OS設定 0:日本語 1:英語 2:中国語簡体字 3:中国語繁体字 4:フランス語 5:ロシア語*/
		public static int LANGUAGE;
		
		/** 常に低解像度のテストで起動 */
		public static bool LOWDEPTH_TEST;
		/** 常にフルスクリーンで起動 */
		public static bool FULLSCREEN;
		/** デバイス別のADMOB設定のみならADは0、共通の場合は320 x 48 のみ有効*/
		public static int AD_SIZE;
		/** 各国言語にあったフォントサイズ指定を自動でするかどうか*/
		public static bool LOCALIZE_FONT_SCALE;
		/** iCloudを使うかどうか*/
		public static bool ICLOUD;
		public static string BASE64_PUBLIC_KEY;

		#region AD
		public static string AD_UNIT_ID;
		public static bool TRACE_URL;
		public static bool DEBUG_UID;
		public static string UID;
		public static bool REGIST_ENABLE;
		public static bool TRIAL_VERSION;
		public static bool ADMOB_ENABLE;
		#endregion
		
		#region デバッグ
		/** コマンドメニュー */
		public static bool DEBUG_CMD;
		/** デバッグサーバ送信機能 */
		public static bool DEBUG_SEND_SC;
		/** コマンド(開発用) */
		public static bool DEBUG_CMD_DEV;
		/** デバッグ表示 */
		public static bool SHOW_DEBUG;
		/** FPS表示 */
		public static bool SHOW_FPS;
		/** メモリ表示 */
		public static bool SHOW_MEM;
		/** mute */
		public static bool MUTE_SE;
		/** FPS制限なし */
		public static bool FPS_UNLIMITED;
		/** ガイドポイント表示 */
		public static bool SHOW_GUIDEPOINT;
		/** デバッグ：スリップ加速度を減らす */
		public static bool DEBUG_SLOW;
		/** デバッグ：スリップ速度を高速にする */
		public static bool DEBUG_FAST;
		/** デバッグ：お金アップ */
		public static bool DEBUG_MONEYUP;
		/* エミュレータ品で操作という見切りスタート */
		public static bool EMULATOR_TOUCH;
		/* チャットくんを使えるようにする */
		public static bool USE_CHAT;
		#endregion

		#region 特殊
		public static bool ROOT;
		public static bool USE_DL_RESOURCE;
		public static bool DEPTH_TEST;
		public static bool GONDOLACHECK;

		public static int DEBUG_GOLD_PASS_MODE;
		public static int DEBUG_PLATINUM_PASS_MODE;
		public static string[] DEBUG_SUBSCRIPTION_LIST;
		#endregion
		
		#region 特殊・デバッグ
		/** 描画時画像を描画したかのトレース */
		public static int drawImageCount_;
		/** 描画時文字を描画したかのトレース */
		public static int drawStringCount_;
		/** 描画時矩形を描画したかのトレース */
		public static int drawShapeCount_;

		/** 描画されたイメージの総面積 */
		public static int drawImageArea_;
		/** 描画されたイメージの総コピー面積 */
		public static int drawSourceImageArea_;
		/** 描画されたイメージの総コピー面積 */
		public static int createImageArea_;
		/** 描画時矩形を描画したかのトレース */
		public static int checkCount_;

		#endregion

		#region PID
		/** PID */
		public static int PID;
		/** PID文字列 */
		public static  string PID_NAME;
		/** CGIのパラメータ版 */
		private static  string CGI_COMMON_QUERY;
		/** アプリケーション名文字列 */
		public static string APPLI_NAME;
		public static string OUTPUT_CSV_NAME;
		public static string APPLICATION_NAME;
		#endregion
		#region URL
		/** シェア */
		public static string SHARE_URL;
		public static  string URL_REGIST;
		/** ランキング */
		public static  string URL_RANKING;
		/** ランキング登録 */
		public static  string URL_REGIST_SCORE;
		/** ランキング開示 */
		public static  string URL_GET_SCORE;
		public static  string URL_DATA ;
		/** ゲームホーム */
		public static  string URL_SITE;
		/** バージョンチェック */
		public static  string URL_VERSIONUP;
		/** 追力メニュー */
		public static  string URL_SP;
		/** 特望パッケージ */
		public static  string URL_PACKAGE;
		/** CMD */
		public static string URL_PHP;
		#endregion
		
		#region 特殊・治験
		/** 描画時画像を描画したかのトレース */
		public static bool showCurFrame_;
		/** マップの高さを硬い固定にする */
		public static bool mapHeight_;
		/** スクリーンショットぼかしをいれるかどうか */
		public static bool trueCapture_;
		
		/** btl無し */
		public static bool noBattle_;
		/** talk無し */
		public static bool noTalk_;
		#endregion

		#region プレイボーナス
		/// <summary>
		/// プレイボーナスの最大値。
		/// 100がたまったらリベンジするページへ遷移。
		/// </summary>
		public static int PLAY_BONUS_MAX;
		/// <summary>
		/// プレイボーナスの溜まり間隔
		/// </summary>
		public static int PLAY_BONUS_WAIT;
		#endregion

		public static int ENEMY_LV_LIMIT_BREAK;
		public static int SCREEN_WIDTH;
		public static int SCREEN_HEIGHT;
		public static bool NON_CONSUME_MATERIAL;
		public static bool UNITY_EDITOR;
		
		/// <summary>
		/// 此処がUnitッ値の方が後で設定された値を上書きしてしまうため、最前段に置く必要がある
		/// </summary>
		static MyConfig()
		{
			//版
			APPLI_TYPE		= 2;								//アプリ種別 0:ドコモ 1:ｑｒｉｏｃｉｔｙ 2:アンドロイドマーケット版 99:共通
			//コンパイルスイッチ
			DEBUG			= false;							//デバッグコンパイル
			// Assign DEBUG and PTW before everything else, since most later flags are computed
			// from them. A derived line moved above them would read false.
			PTW				= false;							//PlayThroughWindows向けのコンパイル
			COUNT_ENABLE 	= DEBUG 							;	//時間計測
			PRINT			= DEBUG 							;	//ログ出力
			// True only in a DEBUG build that is not PTW. Every release build gets false.
			USE_UNUSE_CHECK	= DEBUG	? !PTW :						//未使用チェック
							  false							;
			//変数
			LANGUAGE 		= -1;								//-1:OS設定 0:日本語 1:英語 2:中国語簡体字 3:中国語繁体字 4:フランス語 5:ロシア語
			LOWDEPTH_TEST	= false;							//常に低解像度のテストで起動
			FULLSCREEN		= false;							//常にフルスクリーンで起動
			AD_SIZE 		= 0;								//0:デバイス別のADMOB設定のみならAD無し 320:共通の場合は1 x 48 のみ有効 640 : 版別相関係数あり
			LOCALIZE_FONT_SCALE =false;							//自動でフォントサイズを拡大させる
			ICLOUD			= false;							//iCloudを使うかどうか
			
			//Googleのキー
			BASE64_PUBLIC_KEY = "YOUR_BASE64_PUBLIC_KEY";
			
			//ADMOB広告のキー
			AD_UNIT_ID 		= "YOUR_AD_UNIT_ID";
			// These advertising switches are fixed values, not derived from DEBUG, so a release
			// build keeps DEBUG_UID and TRACE_URL true.
			TRACE_URL = true;					//広告用のURLトレースボタン
			DEBUG_UID = true;
			UID = "YOUR_DEBUG_UID";
			REGIST_ENABLE = false;
			TRIAL_VERSION = false;
			ADMOB_ENABLE = false;
			
			//デバッグ設定
			DEBUG_CMD		 	= DEBUG;												//コマンド 
			// Here and for SHOW_MEM, the leading false keeps the flag off in every build. Only
			// replacing it with true lets DEBUG decide.
			DEBUG_SEND_SC		= false && DEBUG;												//デバッグサーバ送信機能
			DEBUG_CMD_DEV		= DEBUG ;											//コマンド(開発用)
			// SHOW_DEBUG, MUTE_SE, SHOW_GUIDEPOINT, DEBUG_SLOW and DEBUG_MONEYUP are on only for
			// DEBUG without PTW. SHOW_FPS and DEBUG_FAST follow DEBUG alone.
			SHOW_DEBUG			= DEBUG ? !PTW : false;									//デバッグ表示
			SHOW_FPS		 	= DEBUG							;						//FPS表示
			SHOW_MEM		 	= false && DEBUG							;						//メモリ表示
			MUTE_SE				= DEBUG ? !PTW	: false;								//サウンドミュート
			FPS_UNLIMITED		= false							;						//FPS制限なし
			SHOW_GUIDEPOINT		= DEBUG ? !PTW : false;									//ガイドポイント表示
			DEBUG_SLOW			= DEBUG ? !PTW : false;									//デバッグ：スリップ加速度を減らす
			DEBUG_FAST			= DEBUG ;												//デバッグ：スリップ速度を高速にする
			DEBUG_MONEYUP		= DEBUG ? !PTW : false;									//デバッグ：お金アップ
			EMULATOR_TOUCH		= DEBUG ? true : false;

			// Both branches give true, so chat is enabled in release and debug builds alike.
			USE_CHAT			= DEBUG ? true : true;	//チャットくんを使えるようにする

			//==================================================
			//特殊・デバッグ
			ROOT				= DEBUG ? false : true;
			USE_DL_RESOURCE     = false;
			DEPTH_TEST			= false;
			GONDOLACHECK		= false;

			DEBUG_GOLD_PASS_MODE = 0;
			DEBUG_PLATINUM_PASS_MODE = 0;
			// There are always three entries. In a release build each is an empty string, so index
			// positions stay the same in both builds.
			DEBUG_SUBSCRIPTION_LIST = new string[] {
				DEBUG ? "課金状態から取得" : "",
				DEBUG ? "強制的にON" : "",
				DEBUG ? "強制的にOFF" : "",
			}; //デバッグ用に課金状態を指定できる。
			
			// APPLI_TYPE, PID and LANGUAGE must be assigned before the query and share URL below
			// are built from them. With PID 113 the share URL carries gid=113.
			PID 				= 113;//GPとシンクエコーとバ
			PID_NAME 			= "cGlk";//GPとシンクエコーとバ
			//URL共通
			CGI_COMMON_QUERY 	= APPLI_TYPE == 0 ? "uid=NULLGWDOCOMO" : "uid=1&sid=PL91"	;	//GET通信用のCGIパラメータ
			//物件共通
			APPLI_NAME			= "ski_android_ja";		//アプリケーション名
			OUTPUT_CSV_NAME		= "Shiny Ski Resort";	//CSVの出力する物件パブリッシャ名
			APPLICATION_NAME	= "きらめきスキー白書";	//オベージョンのファイルネームに使用
			
			//==================================================
			/** シェア */
			SHARE_URL			= ("https://appli.game-site.example/?gid=" + PID + "&lh=" + ((LANGUAGE == 0) ? "en" : "en"));
			
			//==================================================
			//特殊・治験
			showCurFrame_		= true;					//描画時画像を描画したかのトレース
			mapHeight_			= false ;				//マップの高さを硬い固定にする
			trueCapture_		= false	;				//スクリーンショット機能
			
			noBattle_			= false;				//btl無し
			noTalk_				= false;				//talk無し
			PLAY_BONUS_MAX		= 100;					//プレイボーナスの最大値。100がたまったらリベンジするページへ遷移。
			// The wait is five in both debug and release builds.
			PLAY_BONUS_WAIT		= DEBUG ? 5 : 5;
			ENEMY_LV_LIMIT_BREAK = 60;

			//スクリーン解像度（C#のため、OnAwakeより後じゃないと取れない）
			SCREEN_WIDTH		= 0;							// 現在のスクリーンの解像度（幅）
			// Both dimensions start at 0, so code that divides by them or sizes from them must run
			// after real values are stored.
			SCREEN_HEIGHT		= 0;							// 現在のスクリーンの解像度（高さ）
         
			NON_CONSUME_MATERIAL = false;					// アイテムスクラッチに必要な素材を消費しない	

			UNITY_EDITOR		= false;

		}
	}
}
