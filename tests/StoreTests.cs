/*
 * Runs scripted game sessions through the Play harness and checks ads and the shop from outside
 * the game: it reads the printed output for markers, then reads scene objects and PlayerPrefs. The
 * interstitial test presses Menu and Restart in turn and counts how often an ad shows. The shop
 * test checks that an unpaid kit is refused and a paid one adds coins.
 */
using GoogleMobileAds.Api;
using OnePF;
using UnityEngine;
using Xunit;

public class StoreTests
{
	[Fact]
	public void MenuAndRestartShowALoadedInterstitialAboutHalfTheTimeThenRequestAnother()
	{
		using var play = new Play();
		play.Run("wait 3", "tap PlayButton", "tap Level1");
		AdManager ads = Play.Find<AdManager>("AdManager");
		// A fixed seed makes any show or skip choice drawn from UnityEngine.Random repeat between
		// runs.
		UnityEngine.Random.InitState(1);
		int shown = 0;
		for (int i = 0; i < 40; i++)
		{
			InterstitialAd before = ads.interstitial;
			string printed = play.Run(i % 2 == 0 ? "call GameManager MenuButtonHit" : "call GameManager RestartButtonHit");
			bool show = printed.Contains("interstitial: YOUR_INTERSTITIAL_AD_UNIT_ID");
			shown += show ? 1 : 0;
			// A shown ad must be replaced by a new request, so the reference changes exactly when
			// the marker was printed.
			Assert.Equal(show, before != ads.interstitial);
			Assert.True(ads.interstitial.IsLoaded());
		}
		// About half of 40 presses, with room either side.
		Assert.InRange(shown, 12, 28);

		ads.interstitial.Destroy();
		for (int i = 0; i < 10; i++)
			Assert.DoesNotContain("interstitial:", play.Run("call GameManager MenuButtonHit"));
	}

	[Fact]
	public void ShopStartsBillingRefusesAnUnpaidKitAndCreditsAPaidOne()
	{
		using var play = new Play(Play.Int("Coins", 100));
		TextMesh log = Play.Find<TextMesh>("ShopLog");
		play.Run("wait 1");
		Assert.Equal("Query inventory succeeded", log.text);

		play.Run("call ShopDemo PurchaseKit", "wait 0.5");
		Assert.Equal("Purchase failed", log.text);
		Assert.Equal(100, PlayerPrefs.GetInt("Coins"));

		// A paid kit adds 2000 coins, so 100 becomes 2100. The finally block resets the flag so
		// later tests see the kit unpaid again.
		OpenIAB.MarkPaidForTest(ShopDemo.COINS_KIT, true);
		try
		{
			play.Run("call ShopDemo PurchaseKit", "wait 0.5");
			Assert.Equal("Consume purchase succeded", log.text);
			Assert.Equal(2100, PlayerPrefs.GetInt("Coins"));
		}
		finally
		{
			OpenIAB.MarkPaidForTest(ShopDemo.COINS_KIT, false);
		}
	}
}
