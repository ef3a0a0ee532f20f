using System;
using System.Collections.Generic;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Job 17: mystery chests collected on the road are opened after the run, with keys and then
    /// with hearts, and the score is posted to the server stand-in (in-process) afterwards.
    /// </summary>
    public class ChestTests : WithServer
    {

        static GameObject Page(int i) { return UICommon.instance.g_arrayPages[i]; }

        // What each chest type gives, in ChestType order, and where it is saved.
        static readonly string[] Saved = { "healthKit", "totalCoins", "UtDragonBootsNum", "UtGreenDragonNum",
            "UtBlackDragonNum", "UtMutiplyX5", "DragonGlass", "KingBlood", "DragonEggs", "Milk" };

        static int[] Held()
        {
            return new[] { PlayerStats.healthKit, PlayerStats.totalCoins, PlayerUtilityData.PlayerUtilityDragonBootsNum,
                PlayerUtilityData.PlayerUtilityGreenDragonNum, PlayerUtilityData.PlayerUtilityBlackDragonNum,
                PlayerUtilityData.PlayerUtilityMutiplyX5Num, _Data.DragonGlass, _Data.KingsBlood, _Data.DragonEggs, _Data.Milk };
        }

        /// <summary>A run that meets this many chests and then an obstacle, until the chest page shows.</summary>
        static Play RunWithChests(int chests)
        {
            Play play = Run.Running(loggedIn: true);
            Assert.Null(play.Swipe("up")); // the first touch starts input, and with it damage
            play.Wait(1f);
            for (int i = 0; i < chests; i++) Assert.Null(play.Touch("Chest"));
            Assert.Null(play.Touch("Obstacle"));
            Assert.True(Run.Until(play, () => Page(11).activeSelf, 10f), "no chest page after the revive offer: " + play.State());
            return play;
        }

        // Frames go on while the in-process server answers on its own thread.
        [Fact]
        public void ChestsOpenWithTheKeysThenWithHeartsAndTheScoreIsPostedAfter()
        {
            Play play = RunWithChests(4);
            Dictionary<ChestType, int> won = new Dictionary<ChestType, int>(PlayerManager.Instance.GetChestDict());
            int score = _Data.scoretmp;
            Assert.True(score > 0);
            int[] expected = Held();
            foreach (KeyValuePair<ChestType, int> w in won)
                expected[(int)w.Key] += w.Key == ChestType.MEGACOIN ? w.Value * DebugCfg.MegaCoinAmount : w.Value;
            expected[0] -= 1; // the chest left after the three keys costs a heart

            Assert.Equal(3, PlayerUtilityData.PlayerUtilityChestKeyNum);
            Assert.Null(play.Tap("onOpenBox"));
            Assert.Equal(0, PlayerUtilityData.PlayerUtilityChestKeyNum);
            Assert.Equal(0, SPPrefs.GetInt("UtChestKeyNum"));
            play.Wait(4f);
            Assert.Null(play.Tap("next"));
            Assert.True(Page(11).transform.Find("Panel/Anchor/Offset/PanelDialog/ButtonOpen/SpriteHeart").gameObject.activeSelf, "no heart page");
            Assert.Null(play.Tap("onOpenBox"));
            play.Wait(4f);
            Assert.Equal(expected, Held());
            // Rewards are saved as they are credited; hearts spent here are saved with the next game over or at quit.
            for (int i = 1; i < Saved.Length; i++) Assert.Equal(expected[i], SPPrefs.GetInt(Saved[i]));

            Assert.Null(play.Tap("next"));
            Assert.False(Page(11).activeSelf);
            Assert.True(Page(3).activeSelf);
            Assert.Equal(-1, _Data.scoretmp);
            Transform mine = PanelPost.RankCell[0].transform;
            Assert.True(Run.Answered(play, () => mine.Find("LabelScore").GetComponent<UILabel>().text == score.ToString()),
                "the posted score did not come back; server said " + play.LastServerReply);
            Assert.Equal("1", mine.Find("LabelName").GetComponent<UILabel>().text);
        }

        [Fact]
        public void TooFewHeartsForTheChestsLeftOpenTheNotEnoughPopupAndSpendNothing()
        {
            Play play = RunWithChests(12);
            Assert.Null(play.Tap("onOpenBox"));
            play.Wait(4f);
            Assert.Null(play.Tap("next"));
            int[] held = Held();
            Assert.Null(play.Tap("onOpenBox")); // nine chests left, and at most 5 + 3 hearts
            Assert.True(Page(2).activeSelf);
            Assert.False(Page(11).activeSelf);
            Assert.Equal("NOT ENOUGH HEARTS", Page(2).transform.Find("Panel/Anchor/Offset/PanelNotEnough/LabelTittle").GetComponent<UILabel>().text);
            Assert.Equal(held, Held());
            play.Wait(1f);
            Assert.Null(play.Tap("NECancel"));
            play.Wait(1f);
            Assert.True(Page(11).activeSelf, "cancel did not go back to the chests");
        }
    }
}
