/*
 * Tests road pick-ups, chests, the power meter and pre-run items in a run started by
 * RunTests.Boot. Boot's callback writes prefs such as stock and character before the scene starts.
 * Effects are started either by touching road objects with Do or directly through EnableBehavious.
 * Frames are advanced with Frame, Wait, Run.Until or RunTests.Drive until a state is reached. A
 * behaviour's enabled flag is read as the effect running, and the death trigger's layer shows
 * whether the runner can be hurt. Resetpickup between sections returns the pick-ups to their base
 * state so the next check starts clean.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Coins, power-ups and chests on the road, the power meter's ability, and the pre-run items.</summary>
    public class PowerUpTests
    {
        /// <summary>
        /// Layers the runner's death trigger sits on: 18 normally and 17 while invulnerable, as in
        /// dragon mode.
        /// </summary>
        const int DeathLayer = 18, GodLayer = 17;

        /// <summary>
        /// Maps a pick-up type to PickUpMgr's behaviour for it. The default branch covers SCOREX2
        /// and any other value.
        /// </summary>
        static MonoBehaviour Behaviour(PickUpType type)
        {
            PickUpMgr p = PickUpMgr.Instance;
            switch (type)
            {
                case PickUpType.ARMOR: return p.mArmor;
                case PickUpType.COINSX2: return p.mCoinsX2;
                case PickUpType.DRAGON: return p.mDragon;
                case PickUpType.MAGNET: return p.mMagnet;
                default: return p.mScoreX2;
            }
        }

        [Fact]
        public void APowerUpOrChestOnTheRoadIsTakenAndNotWhileTheRunnerIsDown()
        {
            Play play = RunTests.Boot(() => { });
            Assert.Null(play.Do("touch PowerUp"));
            // The pick-up is rolled at random, so the test reads which type was chosen instead of
            // fixing one.
            PickUpType rolled = PowerUpMgr.Instance.randomItem.ActivePickUp;
            Assert.True(Behaviour(rolled).enabled, rolled + " did not start");
            Assert.Equal(1, QuestDataMgr.PowerUpsNum);
            // Ending the effect here means the final check only sees a behaviour enabled by the
            // second touch.
            PickUpMgr.Instance.Resetpickup();

            Assert.Null(play.Do("touch Chest"));
            Assert.Equal(1, PlayerManager.Instance.GetCollectChestBoxNum(PowerUpMgr.Instance.randomItem.ActiveChest));

            // RandomPickUp ignores a runner who is down.
            Assert.Null(play.Do("touch Obstacle"));
            Assert.Equal(PlayerStatuEnums.DIE, PlayerStatusMachine.CurrentStatus);
            Assert.Null(play.Do("touch PowerUp"));
            // The count stays 1 and the rolled behaviour stays off, so nothing was taken while the
            // status is DIE.
            Assert.Equal(1, QuestDataMgr.PowerUpsNum);
            Assert.False(Behaviour(PowerUpMgr.Instance.randomItem.ActivePickUp).enabled);
        }

        [Fact]
        public void EachPowerUpShowsItsEffect()
        {
            Play play = RunTests.Boot(() => { });
            PickUpMgr pickUps = PickUpMgr.Instance;
            PlayerManager pm = PlayerManager.Instance;

            // Armor: the death trigger moves to the armor layer, and an obstacle does not hurt; leaving it uses
            // the armor up.
            pickUps.EnableBehavious(PickUpType.ARMOR);
            play.Frame();
            Assert.True(((Armor)pickUps.mArmor).mArmor.gameObject.activeSelf);
            Assert.Null(play.Do("touch Obstacle"));
            play.Frame();
            // The game goes on after the obstacle; the shield is used up and the trigger is back
            // on layer 18.
            Assert.Equal(GameStatesEnum.Game, GameStates.state);
            Assert.False(((Armor)pickUps.mArmor).mArmor.gameObject.activeSelf);
            Assert.Equal(DeathLayer, pm.DeathTrig.gameObject.layer);
            pickUps.Resetpickup();

            // 2x coins: a coin is worth two.
            pickUps.EnableBehavious(PickUpType.COINSX2);
            play.Frame();
            int coins = PlayerStats.currentCoins;
            Assert.Null(play.Do("touch Coin"));
            Assert.Equal(coins + 2, PlayerStats.currentCoins);
            pickUps.Resetpickup();
            // Resetpickup puts the coin doubler back to 1.
            Assert.Equal(1, PlayerStats.coinDoubler);

            // 2x score: each metre scores two.
            pickUps.EnableBehavious(PickUpType.SCOREX2);
            play.Frame();
            int score = PlayerStats.currentScore, distance = PlayerStats.currentDistance;
            play.Wait(1f);
            // Over one second the score must rise by twice the metres run; for example, 10 more
            // metres must add 20 to the score.
            Assert.Equal(2 * (PlayerStats.currentDistance - distance), PlayerStats.currentScore - score);
            pickUps.Resetpickup();

            // Magnet: a coin in the next lane ahead is credited when in reach and pulled in.
            pickUps.EnableBehavious(PickUpType.MAGNET);
            play.Frame();
            Transform runner = pm.CurrentPlayerinfo.transform;
            // 1.5 to the side and 4 ahead: a coin in the next lane that the magnet must reach.
            GameObject coin = Coin(runner.position + runner.right * 1.5f + runner.forward * 4f);
            coins = PlayerStats.currentCoins;
            Assert.True(Run.Until(play, () => PlayerStats.currentCoins == coins + 1, 2f), "the magnet took no coin");
            // The coin is credited first, then counted as pulled in when it leaves layer 15 (set
            // by Coin) for layer 16.
            Assert.True(Run.Until(play, () => coin.layer == 16, 2f), "the coin was not pulled in");
            pickUps.Resetpickup();

            // Dragon: the runner rides at 1.5 times the speed, invulnerable (its landing: PreRunItemsFromStockTakeEffect).
            pickUps.EnableBehavious(PickUpType.DRAGON);
            // Dragon mode may take a few frames, so it is polled for up to a second.
            Assert.True(Run.Until(play, () => PlayerStatusMachine.CurrentEquip == PlayerEquipMode.DRAGON_MODE, 1f));
            Assert.Equal(GodLayer, pm.DeathTrig.gameObject.layer);
            // 4.8 is 1.5 times the 3.2 level speed the runner lands back at in the later dragon
            // tests.
            Assert.Equal(4.8f, PlayerStats.Levelspeed, 3);
            Assert.Null(play.Do("touch Obstacle"));
            Assert.Equal(GameStatesEnum.Game, GameStates.state);
        }

        /// <summary>A coin on the road at the given place, as the magnet's triggers meet it.</summary>
        static GameObject Coin(Vector3 at)
        {
            // Layer 15 and a small trigger box are what the magnet's triggers are expected to
            // meet.
            GameObject coin = Engine.Blank("Coin", null);
            coin.layer = 15;
            coin.transform.position = at;
            BoxCollider box = coin.AddComponent<BoxCollider>();
            box.size = new Vector3(0.3f, 0.3f, 0.3f);
            box.isTrigger = true;
            return coin;
        }

        [Fact]
        public void TheMagnetPullsInEachCoinItTakesWhateverItsTurnAndOrder()
        {
            Play play = RunTests.Boot(() => { });
            PickUpMgr.Instance.EnableBehavious(PickUpType.MAGNET);
            play.Frame();
            Transform runner = PlayerManager.Instance.CurrentPlayerinfo.transform;
            // A far coin, turned about as the road's coins spin, then a near one that reaches the middle first.
            GameObject far = Coin(runner.position + runner.right * 2f - runner.forward * 1.5f);
            far.transform.Rotate(0f, 180f, 0f);
            play.Frame();
            GameObject near = Coin(runner.position + runner.forward * 1f);
            Assert.True(Run.Until(play, () => far.layer == 16 && near.layer == 16, 2f), "a coin was not pulled in");
            // An empty MagenetCoinObj list means each coin was dropped from the magnet's list once
            // pulled in.
            Assert.Empty(PlayerManager.Instance.Magnet.GetComponent<Magnet>().MagenetCoinObj);
        }

        static UISlider PowerMeter()
        {
            // GameObject.Find only returns active objects, so this needs the run's UI to be
            // showing.
            return GameObject.Find("RangeBarSlider").GetComponent<UISlider>();
        }

        [Fact]
        public void AFullPowerMeterUsesTheCharactersAbilityAndNotBefore()
        {
            Play play = RunTests.Boot(() => { });
            Assert.Null(play.Do("touch Coin"));
            Assert.True(PowerMeter().sliderValue > 0f);

            // UICommon.onUsingFullChargedPower does nothing until the meter is full.
            Assert.Null(play.Tap("onUsingFullChargedPower"));
            // A tap on a part-full meter must neither start the ability (armor for the default
            // character) nor drain the meter.
            Assert.False(PickUpMgr.Instance.mArmor.enabled);
            Assert.True(PowerMeter().sliderValue > 0f);

            // Touches a coin every frame until the meter reports full, for up to 30 s.
            Assert.True(Run.Until(play, () => { play.Do("touch Coin"); return MyUIMgr.Instance.CheckPowerStatsFull(); }, 30f));
            Assert.True(PanelMainGame.instance.PowerFull.activeSelf);
            Assert.Equal(1, QuestDataMgr.TotalFillPowerUpTimes);

            // Character 1's ability is armor.
            Assert.Null(play.Tap("onUsingFullChargedPower"));
            Assert.True(PickUpMgr.Instance.mArmor.enabled);
            // Using the ability empties the meter.
            Assert.Equal(0f, PowerMeter().sliderValue);
        }

        [Theory]
        [InlineData(5, 0, 11000)]   // instant points (1000) times the multiplier 11 (1, +10 from the character)
        [InlineData(6, 100, 0)]     // instant coins
        public void TheInstantAbilitiesAddTheirAmounts(int character, int addsCoins, int addsScore)
        {
            // The character is written to prefs before boot, so the run starts with that
            // character's ability.
            Play play = RunTests.Boot(() => SPPrefs.SetInt("CharacterSelected", character));
            Assert.True(Run.Until(play, () => { play.Do("touch Coin"); return MyUIMgr.Instance.CheckPowerStatsFull(); }, 30f));
            int coins = PlayerStats.currentCoins, score = PlayerStats.currentScore;
            Assert.Null(play.Tap("onUsingFullChargedPower"));
            Assert.Equal(addsCoins, PlayerStats.currentCoins - coins);
            // The gain may exceed the ability's amount by up to 50 for metres scored in the same
            // frame; for character 5, 11000 to 11050 passes.
            Assert.InRange(PlayerStats.currentScore - score - addsScore, 0, 50);   // and the frame's metres

            // The banner slides in once the particle burst is over.
            TweenPosition banner = addsCoins > 0 ? BoostUIAnim.Instance.mInstantCoin : BoostUIAnim.Instance.mInstantScore;
            Assert.False(banner.gameObject.activeSelf);
            Assert.True(Run.Until(play, () => banner.gameObject.activeSelf, 6f), "no banner after the burst");
        }

        [Fact]
        public void APreRunItemFromStockTakesEffectAndTheOfferCloses()
        {
            Play play = RunTests.Boot(() =>
            {
                // Stock for the run: no dragons, one pair of boots and one ×5 multiplier.
                SPPrefs.SetInt("UtGreenDragonNum", 0);
                SPPrefs.SetInt("UtBlackDragonNum", 0);
                SPPrefs.SetInt("UtDragonBootsNum", 1);
                SPPrefs.SetInt("UtMutiplyX5", 1);
            });
            // The run starts offering the items in stock: none for the dragons.
            GameObject[] icons = PanelMainGame.instance.Abilities;
            // The offer bar is shown with icons 2 and 3 only. The hidden green dragon icon refuses
            // its tap.
            Assert.True(icons[0].transform.parent.gameObject.activeSelf);
            Assert.True(icons[2].activeSelf && icons[3].activeSelf);
            Assert.False(icons[0].activeSelf || icons[1].activeSelf);
            Assert.NotNull(play.Tap("onGreenDragon"));

            int multiplier = PlayerStats.scoreMultiplier;
            Assert.Null(play.Tap("onFiveMultiplier"));
            Assert.Equal(multiplier + 5, PlayerStats.scoreMultiplier);
            // The ×5 adds 5 to the multiplier and its stock drops from 1 to 0.
            Assert.Equal(0, PlayerUtilityData.PlayerUtilityMutiplyX5Num);
            // One item a run: the offer closes once one is used.
            Assert.NotNull(play.Tap("onDragonBoots"));
            // The boots tap is refused and their stock stays at 1.
            Assert.Equal(1, PlayerUtilityData.PlayerUtilityDragonBootsNum);
        }

        [Fact]
        public void TheFiveMultiplierOutlastsA2xScoreTakenBeforeIt()
        {
            Play play = RunTests.Boot(() => SPPrefs.SetInt("UtMutiplyX5", 1));
            int multiplier = PlayerStats.scoreMultiplier;
            PickUpMgr.Instance.EnableBehavious(PickUpType.SCOREX2);
            play.Frame();
            Assert.Null(play.Tap("onFiveMultiplier"));
            // With 2× active first, the ×5 is added after the doubling: a base of 1 becomes 2·1+5
            // = 7. When 2× ends it falls to 1+5 = 6, so the ×5 survives.
            Assert.Equal(2 * multiplier + 5, PlayerStats.scoreMultiplier);
            Assert.True(Run.Until(play, () => !PickUpMgr.Instance.mScoreX2.enabled, 30f), "the 2x score did not end");
            Assert.Equal(multiplier + 5, PlayerStats.scoreMultiplier);
        }

        [Fact]
        public void TheGreenDragonCarriesTheRunnerInvulnerableForItsDistance()
        {
            Play play = RunTests.Boot(() => SPPrefs.SetInt("UtGreenDragonNum", 2));
            Assert.Null(play.Tap("onGreenDragon"));
            // One of the two green dragons in stock is used.
            Assert.Equal(1, PlayerUtilityData.PlayerUtilityGreenDragonNum);
            Assert.True(Run.Until(play, () => PlayerStatusMachine.CurrentEquip == PlayerEquipMode.DRAGON_MODE, 1f));
            Assert.Equal(GodLayer, PlayerManager.Instance.DeathTrig.gameObject.layer);
            Assert.Null(play.Do("touch Obstacle"));
            Assert.Equal(GameStatesEnum.Game, GameStates.state);
            int start = PlayerStats.currentDistance;
            Assert.True(RunTests.Drive(play, () => !ChestMgr.Instance.mGreenDragon.enabled, 90f), "the dragon did not land");
            // The ride must cover at least the dragon's Distance before it lands.
            Assert.True(PlayerStats.currentDistance - start >= ((Dragon)ChestMgr.Instance.mGreenDragon).Distance);
            Assert.Equal(PlayerEquipMode.NOMORAL_MODE, PlayerStatusMachine.CurrentEquip);
            Assert.Equal(DeathLayer, PlayerManager.Instance.DeathTrig.gameObject.layer);
            // After landing: normal mode, layer 18 and the 3.2 level speed.
            Assert.Equal(3.2f, PlayerStats.Levelspeed, 3);
        }

        [Fact]
        public void ARoadDragonCutShortByTheWolfRideLetsThePlayTimeRunOn()
        {
            Play play = RunTests.Boot(() => { });
            PickUpMgr.Instance.EnableBehavious(PickUpType.DRAGON);
            // Drives until the wolf-ride scene is enabled; the road dragon must already be off by
            // then.
            Assert.True(RunTests.Drive(play, () => PlayerManager.Instance.mcellmgr.EnabledForesetCoinsSence, 30f), "no wolf ride");
            Assert.False(PickUpMgr.Instance.mDragon.enabled);
            float time = StaticVars.TotalGamePlayTimelength;
            play.Wait(1f);
            // Play time must keep growing after the dragon is cut short.
            Assert.True(StaticVars.TotalGamePlayTimelength > time, "the play time stopped");
        }

        [Theory]
        [InlineData(ChestType.GREENDRAGON)]
        [InlineData(ChestType.BLACKDRAGON)]
        public void OnTheLavaRoadTheDragonFliesInItsOwnColour(ChestType dragon)
        {
            Play play = RunTests.Boot(() => { });
            Assert.True(RunTests.Drive(play, () => PlayerManager.Instance.mcellmgr.LavaSenceEnabled, 90f), "no lava road");
            ChestMgr.Instance.EnableBehavious(dragon);
            Assert.True(Run.Until(play, () => PlayerStatusMachine.CurrentEquip == PlayerEquipMode.DRAGON_MODE, 1f));
            if (dragon == ChestType.GREENDRAGON)
            {
                GreenDragon green = (GreenDragon)ChestMgr.Instance.mGreenDragon;
                // The lava dragon's renderer must hold the colour's own material object, checked
                // by identity.
                Assert.Same(green.mGreenDragon, green.LavaDragon.GetComponent<SkinnedMeshRenderer>().material);
            }
            else
            {
                BalckDragon black = (BalckDragon)ChestMgr.Instance.mBlackDragon;
                Assert.Same(black.mBlackDragon, black.LavaDragon.GetComponent<SkinnedMeshRenderer>().material);
            }
        }

        [Theory]
        [InlineData(ChestType.GREENDRAGON)]
        [InlineData(ChestType.BLACKDRAGON)]
        public void ADragonUsedWhileTheReviveProtectsRidesFasterAndLandsAtTheLevelSpeed(ChestType dragon)
        {
            // A crash in mid-jump hands the revive's god mode its damage lock.
            Play play = RunTests.Boot(() => { });
            // A jump, a crash and SaveLife lead to god mode with the damage lock set before the
            // dragon starts.
            Assert.Null(play.Swipe("up"));
            Assert.Null(play.Do("touch Obstacle"));
            Assert.Null(play.Tap("SaveLife"));
            Assert.True(Run.Until(play, () => GameStates.state == GameStatesEnum.Game && PlayerStatusMachine.CurrentEquip == PlayerEquipMode.GOD_MODE, 5f));
            Assert.True(PlayerManager.Instance.DamageLock);
            ChestMgr.Instance.EnableBehavious(dragon);
            MonoBehaviour ride = dragon == ChestType.GREENDRAGON ? ChestMgr.Instance.mGreenDragon : ChestMgr.Instance.mBlackDragon;
            Assert.True(Run.Until(play, () => PlayerStatusMachine.CurrentEquip == PlayerEquipMode.DRAGON_MODE, 1f));
            Assert.Equal(4.8f, PlayerStats.Levelspeed, 3);
            Assert.True(RunTests.Drive(play, () => !ride.enabled, 90f), "the dragon did not land");
            // The dragon ridden during god mode also runs at 4.8 and lands at the 3.2 level speed.
            Assert.Equal(3.2f, PlayerStats.Levelspeed, 3);
        }
    }
}
