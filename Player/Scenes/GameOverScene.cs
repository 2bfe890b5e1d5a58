// Scene "gameover": the run's results, the offers, sharing and scores (what the editor's scene would hold).
using Assets;
using Assets._SYRILOR.Pool;
using Assets._syriLor.Interfaces;
using Assets.Scripts;
using Assets.Scripts.Controllers;
using Assets.Scripts.Rewards;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Ui = Player.GameScene.Ui;
using Cond = Assets.Scripts.OfferBehaviour.OfferConditionEnum;

namespace Player
{
    public static partial class Scenes
    {
        static void BuildGameOver()
        {
            // Reading Prefabs builds the game's prefabs when none are registered, so this scene
            // can use the loading panel, crates and sound source without scene "game" being built
            // first.
            var p = GameScene.Prefabs;
            MainCamera(new Vector3(0f, 1f, -10f));
            Obj("EventSystem").Add<EventSystem>();

            var controllers = Obj("Controllers");
            // This PrefabList gets only the loading panel and the crates by size, unlike the full
            // list BuildPrefabList gives scene "game".
            Obj("PrefabList", controllers).Add<PrefabList>("LoadingPanel", p.LoadingPanel, "CratesBySize", p.CratesBySize);
            Obj("LoadingController", controllers).Add<LoadingController>();
            Obj("EffectController", controllers).Add<EffectController>("ShinyItemPrefab", p.ShinyItem);
            var buttons = Obj("ButtonController", controllers).Add<ButtonController>();
            var audio = Obj("AudioController", controllers);
            // Only two sound events are configured, the panel fly-in and the button click, and
            // three pooled sound sources are prepared up front.
            audio.Add<AudioController2>("PrefabPool", Obj("SoundPool", audio).Add<StandardPool>("Prefab", p.SoundSource), "PoolPrewarm", 3,
                "ClipConfigs", new[] { Sound("FlyIn", EventEnum.GameOverPanelFlyIn, 0.5f), Sound("Click", EventEnum.ButtonClicked, 0.1f) });
            var music = Obj("MusicGameOver", controllers).Add<AudioSource>();
            // The game-over music loops on a clip created with a length of 60 and starts when its
            // object wakes.
            music.clip = AudioClip.Create("MusicGameOver", 60f);
            music.loop = true;
            music.playOnAwake = true;

            var canvas = Obj("Canvas", null, "Canvas");
            canvas.Add<RectTransform>();
            canvas.Add<Canvas>();
            // The controller's GameOverController is added only where the buttons first need a
            // target; its fields are filled by the Set chain at the end, once every part exists.
            var go = Obj("GameOverController", controllers);

            // The panels that fly in one after another, each hidden until then
            var result = FlyIn("ResultPanel", canvas);
            // The text starts as the format string itself; read as a .NET composite format,
            // "{0:0.0} km" shows 12.34 as "12.3 km", counted up over 1.5.
            var distance = Count("Distance", result, "{0:0.0} km", 1.5f);
            var highscore = Ui.Tmp("Highscore", result, "Best: {0:0.0} km");
            // The highscore's colour change is added switched off.
            highscore.gameObject.Add<ColorChangeEffect>("Interval", 0.3f).enabled = false;
            var toHighscore = Bar("DistanceToHighscore", result);

            var coins = FlyIn("CoinsPanel", canvas);
            var collected = Count("CoinsCollected", coins, "+{0:0}", 1f);
            // The credits icon tag from GameConstants is part of the format, after the number.
            var total = Count("CoinsTotal", coins, "{0:0} " + GameConstants.IconTags.Credits, 1.5f);
            var coinsBar = Bar("CoinsProgress", coins);

            var reward = FlyIn("RewardPanel", canvas);
            var rewardBar = Bar("RewardProgress", reward);
            var rewardText = Count("RewardText", reward, "Next reward in {0:0} " + GameConstants.IconTags.Credits, 1.5f);

            var controller = go.Add<GameOverController>();
            // Ui.Button wires each button to a GameOverController method by name through
            // PersistentCall, resolved when the button wakes; a misspelt name logs an error and
            // leaves the button without a listener.
            var reset = Ui.Button("Reset", canvas, controller, "OnClickReset");
            var menu = Ui.Button("Menu", canvas, controller, "OnClickMenu");
            Ui.Button("Share", canvas, controller, "OnClickShareScreenshot");
            Ui.Button("Leaderboard", canvas, controller, "OnClickLeaderboard");
            Ui.Button("Achievement", canvas, controller, "OnClickAchievement");

            // The offers: the reward crate first (it wins when the reward target is reached), each hidden until activated.
            // OfferBehaviour's conditions: the reward's own; the video's bonus tiers lie under 20 coins; the buy offer the rest.
            var crate = Offer("RewardOffer", canvas, Cond.RewardTargetReached);
            // The price spawn point is an empty child of the crate offer, handed to
            // ProgressRewardOffer as a transform.
            var spawn = Obj("PriceSpawnPoint", crate);
            var crateOffer = crate.Add<ProgressRewardOffer>("PriceSpawnPoint", spawn.transform,
                "RewardTitle", Ui.Tmp("RewardTitle", crate, ""), "CrateParts", Ui.Tmp("CrateParts", crate, ""));
            Ui.Button("OpenCrate", crate, crateOffer, "ButtonClick");

            var video = Offer("VideoOffer", canvas, Cond.MaxCoinsCollected20);
            // The format holds two placeholders, {0} then {1}, both before the credits icon.
            var videoText = Ui.Tmp("CreditText", video, "Watch a video: {0}{1} " + GameConstants.IconTags.Credits);
            // An empty format and a count duration of 3 for the rewarded coins.
            var rewarded = Count("RewardedCoins", video, "", 3f);
            var sound = Obj("CoinSound", video).Add<AudioSource>();
            sound.clip = AudioClip.Create("CoinSound", 1f);
            sound.playOnAwake = false;
            var gold = Obj("GoldTransfer", video).Add<ParticleSystem>();
            gold.playOnAwake = false;
            // The watch button is made without a target because VideoOffer does not exist yet; its
            // PersistentCall is added below, once the offer is built.
            var watch = Ui.Button("WatchVideo", video, null, null);
            // EarnedCoinsDisplay is the same CountNumberEffect as the coins panel's
            // CoinsCollected, so the offer and that panel share one display.
            var videoOffer = video.Add<VideoOffer>("CreditText", videoText, "EarnedCoinsDisplay", collected, "RewardedCoinsDisplay", rewarded,
                "CoinSound", sound, "GoldTransfer", gold, "Button", watch.gameObject);
            watch.gameObject.Add<PersistentCall>("Button", watch, "Target", videoOffer, "Method", "ShowRewardedAd");

            var buy = Offer("BuyOffer", canvas, Cond.MinCoinsCollected20);
            buy.Add<BuyOffer>();
            Ui.Tmp("BuyText", buy, "Get the full game on Google Play: more cars, drivers and weapons.");
            Ui.Button("Download", buy, buttons, "OnClickDownload");

            // Set returns the controller so the calls chain; Offers are listed crate, video, buy,
            // the order the comment above the offers relies on, and ZoomInPanels follow the fly-in
            // order result, coins, reward.
            controller.Set("Distance", distance).Set("Highscore", highscore).Set("DistanceToHighscore", toHighscore)
                .Set("CoinsCollected", collected).Set("CoinsTotal", total).Set("CoinsProgress", coinsBar)
                .Set("RewardProgress", rewardBar).Set("RewardText", rewardText)
                .Set("EnableOnLoaded", new[] { reset.gameObject, menu.gameObject }).Set("OfferActivateDelay", 2f)
                .Set("Offers", new[] { crate, video, buy }).Set("ZoomInPanels", new[] { result, coins, reward })
                .Set("ShareMessage", "I drove {0:0} m down the zombie road! Can you beat it?");
        }

        static AudioClipConfig Sound(string name, EventEnum e, float length)
        {
            // Each config carries one clip named after the sound, created with the given length.
            return new AudioClipConfig { Name = name, Event = e, Clips = new[] { AudioClip.Create(name, length) } };
        }

        static GameObject FlyIn(string name, GameObject parent)
        {
            var go = Ui.Panel(name, parent);
            go.Add<Image>();
            go.Add<ShowDelayedAnimatable>("Delay", 0.2f);
            // The panel is deactivated only after its components are added.
            go.SetActive(false);
            return go;
        }

        static GameObject Offer(string name, GameObject parent, Cond condition)
        {
            var go = FlyIn(name, parent);
            // An offer is a FlyIn panel, so it is hidden and delayed like the result panels, plus
            // an OfferBehaviour with its condition.
            go.Add<OfferBehaviour>("OfferCondition", condition);
            return go;
        }

        static CountNumberEffect Count(string name, GameObject parent, string format, float duration)
        {
            var text = Ui.Tmp(name, parent, format);
            // The effect gets both its duration and the text whose initial content is the format.
            return text.gameObject.Add<CountNumberEffect>("Duration", duration, "Text", text);
        }

        static ProgressBarEffect Bar(string name, GameObject parent)
        {
            var image = Ui.Panel(name, parent).Add<Image>();
            // A filled image type lets the progress effect show part of the bar.
            image.type = Image.Type.Filled;
            return image.gameObject.Add<ProgressBarEffect>("Duration", 1f, "Image", image);
        }
    }
}
