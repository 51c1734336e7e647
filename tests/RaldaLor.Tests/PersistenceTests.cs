/*
 * Checks saving and loading of game data on disk and the components that build on it. These cover
 * JSON files that are not stored as plain text and keep a recovery copy, first-run setup,
 * container and bridge data items, coin payments with quantity goals, pickups shown in interface
 * text, the player profile and play statistics. Files live under DataFolder in a "Data Game" tree,
 * with one folder per FolderEnum name and a Recovery subfolder. SaveFile builds those paths so
 * tests can inspect, damage or delete the files. EngineLoop.Reset is called between saving and a
 * fresh Make, so the new component must get its values from disk.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using RaldaLor.Scripts.GeneralSystem;
using RaldaLor.Scripts.GeneralSystem.GameManagerBuild.Ships;
using RaldaLor.Scripts.GeneralSystem.InterfaceBuild;
using RaldaLor.Scripts.GeneralSystem.ObjectManagementBuild.Object;
using RaldaLor.Scripts.GeneralSystem.ObjectManagementBuild.Recollect;
using RaldaLor.Scripts.GeneralSystem.PersistenceBuild;
using RaldaLor.Scripts.GeneralSystem.PersistenceBuild.DataFlow;
using RaldaLor.Scripts.GeneralSystem.PersistenceBuild.Persistence.JsonUtilityData;
using RaldaLor.Scripts.GeneralSystem.ProfileDataBuild;
using RaldaLor.Scripts.GeneralSystem.RuleSystemBuild;
using RaldaLor.Scripts.GeneralSystem.RuleSystemBuild.Goal;
using RaldaLor.Scripts.UtilsBuild;
using TMPro;
using UnityEngine;
using Xunit;

namespace RaldaLor.Tests
{
    public class PersistenceTests : GameTest
    {
        /// <summary>
        /// Path.Combine skips the empty segment, so recovery false gives DataFolder/Data
        /// Game/PlayerDataFolder/slot.json and recovery true gives DataFolder/Data
        /// Game/PlayerDataFolder/Recovery/slot.json.
        /// </summary>
        private string SaveFile(string folder, string id, bool recovery = false) =>
            Path.Combine(DataFolder, "Data Game", folder, recovery ? "Recovery" : "", id + ".json");

        [Fact]
        public void SavedDataIsEncryptedOnDiskAndReadBack()
        {
            PersistenceJsonUtilityData.SaveData("{\"coins\":7}", "PlayerDataFolder", "slot");

            // The raw bytes, read as UTF-8, must not contain the key name, so the JSON is not
            // stored as plain text. The same save must also leave a recovery copy, and GetData
            // must return the original string.
            string onDisk = Encoding.UTF8.GetString(File.ReadAllBytes(SaveFile("PlayerDataFolder", "slot")));
            Assert.DoesNotContain("coins", onDisk);
            Assert.True(File.Exists(SaveFile("PlayerDataFolder", "slot", recovery: true)));
            Assert.Equal("{\"coins\":7}", PersistenceJsonUtilityData.GetData("PlayerDataFolder", "slot"));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void RecoveryCopyIsReadWhenTheMainFileIsDamagedOrMissing(bool damaged)
        {
            // Saving through Helpers writes both the main file and its recovery copy; the rest of
            // the test depends on that copy.
            Helpers.SaveDataToJson("42", FolderEnum.PlayerDataFolder, "score");
            string main = SaveFile("PlayerDataFolder", "score");
            // Writing three arbitrary bytes corrupts the main file and the other case deletes it;
            // either way the read has to fall back to the recovery copy.
            if (damaged) File.WriteAllBytes(main, new byte[] { 1, 2, 3 });
            else File.Delete(main);

            Assert.Equal("42", Helpers.ReadDataFromJson(FolderEnum.PlayerDataFolder, "score"));

            // With neither file left, the read yields null instead of throwing.
            File.Delete(SaveFile("PlayerDataFolder", "score", recovery: true));
            Assert.Null(Helpers.ReadDataFromJson(FolderEnum.PlayerDataFolder, "score"));
        }

        [Fact]
        public void InitializationGameFlagsOnlyTheFirstRunAndCreatesTheSaveFolders()
        {
            // Make must set Instance, flag the first run, and create each save folder together
            // with its Recovery subfolder.
            var first = Make<InitializationGame>();

            Assert.True(first.gameFirstIni);
            Assert.Same(first, InitializationGame.Instance);
            foreach (var folder in new[] { "PlayerDataFolder", "MilestoneFolder" })
                Assert.True(Directory.Exists(Path.Combine(DataFolder, "Data Game", folder, "Recovery")), folder);

            // After EngineLoop.Reset the data on disk is still there, and the second instance must
            // report that this is not the first run while still becoming Instance.
            EngineLoop.Reset();
            var second = Make<InitializationGame>();

            Assert.False(second.gameFirstIni);
            Assert.Same(second, InitializationGame.Instance);
        }

        [Fact]
        public void ContainerItemAddsItsCountSavesAndIsLoadedBackByAnotherAsset()
        {
            // A Container integer item that starts at 3 adds the saved value to its count: 3 + 5 =
            // 8.
            var item = DataItem("fuel", ContainerTypeData.Container, DataItemType.Integer, 3);
            item.SaveData("5");
            Assert.Equal("8", item.dataSave);

            EngineLoop.Reset();
            // A new item with the same id and an initial value of 0 loads 8 from disk, and
            // LoadData raises OnValueChange once with that value.
            var again = DataItem("fuel", ContainerTypeData.Container, DataItemType.Integer, 0);
            var heard = new List<string>();
            again.OnValueChange += heard.Add;

            Assert.Equal("8", again.LoadData());
            Assert.Equal(new[] { "8" }, heard);
        }

        [Fact]
        public void BridgeItemKeepsItsInitialValueAndWritesNothing()
        {
            // A Bridge item only holds iniValue: SaveData leaves dataSave at that value, and
            // LoadData returns null because nothing was written.
            var item = DataItem("bridge", ContainerTypeData.Bridge, DataItemType.String, 0);
            item.iniValue = "start";

            item.SaveData("ignored");

            Assert.Equal("start", item.dataSave);
            Assert.Null(item.LoadData());
        }

        [Theory]
        [InlineData(5, true)]
        [InlineData(4, false)]
        public void CoinOperationPaysTheRunAndCompletesAQuantityGoalOnlyWhenReached(int counted, bool complete)
        {
            // The coin item pays into this flow, as its protoCoins value of 12 shows.
            var flow = Make<DataFlowInterface>();
            // The counter starts at the theory's count; against goalEndQuantity 5, a count of 5
            // completes the goal and 4 falls one short.
            var counter = DataItem("kills", ContainerTypeData.Container, DataItemType.Integer, counted);
            var rule = ScriptableObject.CreateInstance<RuleComponentSettings>();
            rule.typeRule = TypeRule.Goal;
            rule.goalRule = new GoalRule
            {
                typeGoal = TypeGoal.Quantity,
                quantityGoalOptions = new QuantityGoalOptions { dataItemSettings = counter, goalEndQuantity = 5 }
            };
            var coins = DataItem("coins", ContainerTypeData.Container, DataItemType.Protocoin, 0);
            coins.ruleComponentSettings = rule;

            // The coin item carries the goal rule, so one operation both pays 12 and checks the
            // goal against the counter.
            coins.ExecuteOperation("12");

            Assert.Equal(12, flow.protoCoins);
            Assert.Equal(complete, rule.isRuleComplete);
        }

        [Fact]
        public void PickupsCountIntoTheirDataItemShowTheCountAndCompleteItsQuantityGoal()
        {
            // Plasma is both the counted item and the goal's data item, so each pickup raises the
            // very count the goal checks.
            var plasma = DataItem("plasma", ContainerTypeData.Container, DataItemType.String, 0);
            plasma.ruleComponentSettings = ScriptableObject.CreateInstance<RuleComponentSettings>();
            plasma.ruleComponentSettings.goalRule = new GoalRule
            {
                typeGoal = TypeGoal.Quantity,
                quantityGoalOptions = new QuantityGoalOptions { dataItemSettings = plasma, goalEndQuantity = 5 }
            };
            var player = PoolObject("Player");
            player.AddComponent<ObjectManagerPlayer>();
            player.SetActive(true);
            var text = Make<TextMeshProUGUI>();
            // InterfaceAction in Text mode is bound to the plasma item and writes its value into
            // the TextMeshPro text.
            Make<InterfaceAction>(i =>
            {
                Set(i, "typeInterface", TypeInterface.Text);
                Set(i, "dataItemSettings", plasma);
                Set(i, "textData", text);
            });
            var pickup = Make<RecollectComponent>(r =>
            {
                Set(r, "typeObject", TypeObject.Collectable);
                Set(r, "valueCollectable", "2");
                Set(r, "dataItemSettings", plasma);
            });

            // The text reads 4 after this activation and 6 after the next, two per collection, so
            // the goal of 5 is only passed on the second one.
            pickup.gameObject.SetActive(true);
            Assert.Equal("4", text.text);
            Assert.False(plasma.ruleComponentSettings.isRuleComplete);

            pickup.gameObject.SetActive(true);
            Assert.Equal("6", text.text);
            Assert.True(plasma.ruleComponentSettings.isRuleComplete);

            // A new attempt counts from zero, and an amount that is not whole leaves the count.
            Make<RuleManager>(m => m.ruleComponents = new List<RuleComponentSettings> { plasma.ruleComponentSettings });
            // A pickup with this amount must still switch itself off, as the next assert checks.
            Set(pickup, "valueCollectable", "0.5");
            pickup.gameObject.SetActive(true);
            Assert.False(pickup.gameObject.activeSelf);
            Set(pickup, "valueCollectable", "2");
            pickup.gameObject.SetActive(true);
            // The shown count of 2 is below the goal of 5, so the reset goal reads incomplete
            // again.
            Assert.Equal("2", text.text);
            Assert.False(plasma.ruleComponentSettings.isRuleComplete);
        }

        [Fact]
        public void ProfileCoinsAreSavedAnnouncedAndLoadedInAFreshEngine()
        {
            // A fresh profile starts with no coins and 100 energy.
            var manager = Make<ProfileDataManager>();
            Assert.Equal(0, manager.ReturnProtoCoins());
            Assert.Equal(100, manager.profile.energyPower);
            int walletUpdates = 0;
            manager.OnUpdateWalletPlayer += () => walletUpdates++;

            // Each coin change fires OnUpdateWalletPlayer once. 50 − 20 leaves 30, which a new
            // manager reads back after the reset, along with a non-empty lastConnection.
            manager.AddProtoCoins(50, "test reward");
            manager.AddProtoCoins(-20, "test purchase");

            Assert.Equal(2, walletUpdates);
            EngineLoop.Reset();
            var reloaded = Make<ProfileDataManager>();
            Assert.Same(reloaded, ProfileDataManager.Instance);
            Assert.Equal(30, reloaded.ReturnProtoCoins());
            Assert.False(string.IsNullOrEmpty(reloaded.profile.lastConnection));
        }

        [Fact]
        public void ProfileNameAndAgeAreSavedAndAnnounced()
        {
            var manager = Make<ProfileDataManager>();
            int infoUpdates = 0;
            manager.OnUpdateInfoPlayer += () => infoUpdates++;

            // Each setter fires OnUpdateInfoPlayer once and persists its value, so the reloaded
            // manager sees the same name and age.
            manager.SetName("Nadia");
            manager.SetAge(31);

            Assert.Equal(2, infoUpdates);
            EngineLoop.Reset();
            var reloaded = Make<ProfileDataManager>();
            Assert.Equal("Nadia", reloaded.profile.namePlayer);
            Assert.Equal(31, reloaded.profile.agePlayer);
        }

        /// <summary>
        /// GameManagerShip is created disabled before GeneralStats, and one 1/60 s step runs the
        /// stats component's startup so the loaded counters are in place.
        /// </summary>
        private static GeneralStats MakeStats()
        {
            Make<GameManagerShip>().enabled = false;
            var stats = Make<GeneralStats>();
            EngineLoop.Step(1f / 60f);
            return stats;
        }

        [Fact]
        public void StatsCountersAreLoadedFromThePlayerDataFolder()
        {
            // Values saved under each counter's name are loaded at startup; a counter with no
            // file, such as quantitySlowDownUse, reads 0.
            Helpers.SaveDataToJson("3600", FolderEnum.PlayerDataFolder, "timePlayed");
            Helpers.SaveDataToJson("12", FolderEnum.PlayerDataFolder, "quantityTurboBootsUse");
            Helpers.SaveDataToJson("4", FolderEnum.PlayerDataFolder, "quantityOxygenUse");

            var stats = MakeStats();

            Assert.Equal(3600d, stats.timePlayed);
            Assert.Equal(12, stats.quantityTurboBootsUse);
            Assert.Equal(4, stats.quantityOxygenUse);
            Assert.Equal(0, stats.quantitySlowDownUse);
        }

        [Fact]
        public void StatsWithResetDataZeroTheStoredTimeWhenDisabled()
        {
            Helpers.SaveDataToJson("3600", FolderEnum.PlayerDataFolder, "timePlayed");
            var stats = MakeStats();
            // With resetData set, switching the object off stores "0" as the play time.
            stats.resetData = true;

            stats.gameObject.SetActive(false);

            Assert.Equal("0", Helpers.ReadDataFromJson(FolderEnum.PlayerDataFolder, "timePlayed"));
        }

        [Fact]
        public void PlayTimeIsCountedFromStartAndSavedWhenTheGameQuits()
        {
            Helpers.SaveDataToJson("3600", FolderEnum.PlayerDataFolder, "timePlayed");
            MakeStats();
            // 50 ms of real time passes before Application.Quit, which must save 3600 plus the
            // elapsed seconds; the range from 3600.04 to 3630 allows for the sleep and the time
            // the test itself takes.
            System.Threading.Thread.Sleep(50);

            Application.Quit();

            double saved = System.Convert.ToDouble(Helpers.ReadDataFromJson(FolderEnum.PlayerDataFolder, "timePlayed"));
            Assert.InRange(saved, 3600.04, 3630);
        }
    }
}
