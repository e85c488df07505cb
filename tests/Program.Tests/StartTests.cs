/*
 * Checks that the game with no screen shows only the game form. It also checks that each listed
 * screen, when opened by name, sits over the game form, draws its title and can be closed by input
 * alone.
 */
using Xunit;

namespace Program.Tests
{
	public class StartTests
	{
		[Fact]
		public void NoScreenShowsTheGameForm()
		{
			main.Main game = Play.Start();
			Assert.Equal(new[] { "GameForm" }, game.Forms());
			Assert.Contains("白銀リゾート", game.Screen());
		}

		/// <summary>Each screen the host opens directly draws its title over the game form and closes.</summary>
		[Theory]
		[InlineData("RACE", "大会")]
		[InlineData("SPONSOR", "スポンサー")]
		[InlineData("CONTRACT_END", "スポンサー評価")]
		[InlineData("CONTRACT_END_SORT", "スポンサー評価")]
		[InlineData("LINK_GET", "ランクアップ報酬")]
		[InlineData("HARVEST_LIST", "資源")]
		[InlineData("FIND_INVENTION", "発明</co> 客室 を発見")]
		[InlineData("ADVERT_EFFECT", "ファン")]
		[InlineData("TUNE_LIST", "チューン選択")]
		[InlineData("ACHIEVE", "実績一覧")]
		[InlineData("BUILD_LIST", "施設一覧")]
		[InlineData("RANK_UP", "白銀リゾートランクアップ")]
		[InlineData("GAME_FORM_EVENT", "白銀リゾート")]
		[InlineData("HARVEST_INFO", "獲得資源情報")]
		[InlineData("PUMPKIN", "カボチャ屋")]
		[InlineData("SPOT_DICTIONARY", "施設スポット辞典")]
		[InlineData("NEW_TALK", "秘書")]
		[InlineData("RANKING", "資金ランキング")]
		[InlineData("SEASON_END", "シーズンリザルトランキング")]
		[InlineData("GOODS_LIST", "メニュー一覧 1/3種")]
		[InlineData("MULTI_FIND_INVENTION", "秘書")]
		[InlineData("HELP_2", "遊び方")]
		[InlineData("HARVEST_PROCESS", "資源加工")]
		[InlineData("CREATE_FOOD", "商品開発")]
		[InlineData("ALL_INFO", "白銀リゾートの情報")]
		[InlineData("CUSTOMER_LIST", "お客一覧")]
		[InlineData("BUILD_2", "基本")]
		[InlineData("FIND_PROCESS_SKILL", "イベント")]
		[InlineData("GET_EVENT_2", "資源 雪の結晶")]
		[InlineData("CLEAR_POINT", "クリアポイント")]
		[InlineData("HI_SCORE", "ハイスコア")]
		[InlineData("BUILD_LIST_2", "維持費一覧")]
		public void ScreenOpensOverTheGameFormShowsItsTitleAndCloses(string screen, string title)
		{
			// Two frames let the screen open and draw before the form stack and the title are
			// checked.
			main.Main game = Play.Start(screen).Frames("", "");
			Assert.Equal("GameForm", game.Forms()[0]);
			Assert.Contains(title, game.Screen());
			// SOFT3 closes; screens without a close go on with A (KEY2 for the clear point's next button).
			for (int i = 0; i < 40 && 1 < game.Forms().Count; i++) {
				// SOFT3 and "A KEY2" alternate for up to 40 rounds, each round followed by WAIT3.
				// The loop stops once only the game form is left, and the assert after it fails if
				// a screen never closes.
				game.Frames(i % 2 == 0 ? "SOFT3" : "A KEY2", "WAIT3");
			}
			Assert.Equal(new[] { "GameForm" }, game.Forms());
		}
	}
}
