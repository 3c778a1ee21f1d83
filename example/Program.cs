/*
 * Reads a run kind and a sled mode from the command line and dispatches on the kind. "cauly"
 * drives the ad plugin's calls under two platforms, and "rotator" ticks sixty frames of a rotating
 * cube. "champion" starts one cup and plays three heats in a row. Any other kind is parsed into
 * RaceScene.Kind and played once.
 */
using System;
using CodeStage.AntiCheat.Examples;
using kr.co.mediawork.caulyplugin;
using UnityEngine;

/// <summary>
/// The start: dotnet run --project example -- KIND [MODE], where KIND is single, vs, champion,
/// bonus, replay, vr, cauly or rotator, and MODE is bobsleigh (the default), luge or skeleton.
/// </summary>
static class Program {
    static void Main (string[] args) {
        string kind = args.Length > 0 ? args[0].ToLowerInvariant() : "single";
        // Enum.Parse with ignoreCase true accepts luge or LUGE; an unknown name throws.
        DCGameMode mode = args.Length > 1 ? Enum.Parse<DCGameMode>(args[1], true) : DCGameMode.Bobsleigh;
        if(kind == "cauly") {
            // Application.platform is set before each group of plugin calls, and each printed line
            // labels the activity under that platform.
            Application.platform = RuntimePlatform.Android;
            CaulyPlugin.InitActivity("AdReceiver", "APP-CODE", true);
            CaulyPlugin.TestMethod("hello");
            CaulyPlugin.SetupBanner(true);
            CaulyPlugin.ShowBanner();
            CaulyPlugin.LoadInterstitial();
            CaulyPlugin.ShowInterstitial();
            CaulyPlugin.LoadNativeAd();
            CaulyPlugin.SendImpressInform();
            CaulyPlugin.OpenBrowser();
            Console.WriteLine("android: " + CaulyActivity.instance());
            Application.platform = RuntimePlatform.WindowsEditor;
            CaulyPlugin.HideBanner();
            CaulyPlugin.DestroyApp();
            Console.WriteLine("windows editor (no calls): " + CaulyActivity.instance());
        } else if(kind == "rotator") {
            Engine.Reset();
            ActRotatorExample rotator = new GameObject("cube").AddComponent<ActRotatorExample>();
            for(int i = 1; i <= 60; i++) {
                Engine.Frame(RaceScene.FrameTime);
                // Prints on every 15th frame, so four lines over sixty frames of FrameTime.
                if(i % 15 == 0) Console.WriteLine(string.Format("{0:0.00}s  y = {1:0.00}", Time.time, rotator.transform.localEulerAngles.y));
            }
        } else if(kind == "champion") {
            // The cup is created once, outside the heat loop, and IsNewRecord adds each heat's
            // time to the player's record in it.
            RaceScene.NewChampionCup();
            for(int heat = 1; heat <= 3; heat++) {
                Console.WriteLine("== heat " + heat);
                new RaceScene(RaceScene.Kind.ChampionCup, mode).Play();
            }
        } else {
            new RaceScene(Enum.Parse<RaceScene.Kind>(kind, true), mode).Play();
        }
    }
}
