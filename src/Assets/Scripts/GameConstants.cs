/*
 * Holds game-wide tuning numbers and string keys as static members of a plain class, so nothing
 * has to be created or looked up to use them. The numeric fields are mutable statics, so a change
 * made at runtime is seen by every script that reads them. Most keys are static readonly strings;
 * checkForWatchVideo and the tutorial names can be reassigned.
 */
using UnityEngine;

public class GameConstants
{
    public static float cookingTimeOfSmallImages = 2;
    public static float cookingTimeOfLargeImages = 3;
    public static float burntTime = 50;
    public static float animationsTime = 0.3f;
    public static float timeOffillingDrinks = 5;
    public static float orderBoxAnimationTime = 0.3f;
    public static float thinkingTimeOfCustomer = 2; 
    /// <summary>
    /// Volume is passed to SoundManager calls such as itemUnlockSound and buttonSound in
    /// UnlokingItem, so changing it changes those sounds.
    /// </summary>
    public static float Volume = 1;
    public static float smokeAlpha = 0.2f;
    public static int ItemPlacementYPositionWhenDragging = 20;
    public static int ItemPlacementZPositionWhenDragging = 100;
    public static float AnimationTimeOfObjectSlow = 0.3f;
    
    //This is number of iterations in every few seconds for updating levelStars and becomeBusy boolean of customer
    public static int timeForUpdateThings = 2;


    /// <summary>
    /// static readonly blocks reassignment after type initialization, so unlike the tuning fields
    /// above, these key strings cannot be swapped at runtime.
    /// </summary>
    public static readonly string soundStatus = "soundStatus";
    public static readonly string musicStatus = "musicStatus";
    public static readonly string totalCoins = "totalCoins";
    public static readonly string totalScore = "totalScore";
    public static readonly string levelStar = "StarsOfLevel";
   
    public static readonly string shouldLevelScreenActive = "ShouldLevelScreenActive";
    public static readonly string scrolValueConstant = "ScrolValueConstant";
    
    public static readonly string levelNumber = "LevelNumber";
    public static readonly string levelNumberItemUnlock = "LevelNumberItemUnlock";
    public static readonly string levelNumberItemUnlockIndex = "LevelNumberItemUnlockIndex";
    //->Selected Level

    public static readonly string selectedLevelNumber= "SelectedLevelNumber";
    public static readonly string selectedLevelTime = "SelectedLevelTime";

    public static readonly string selectedLevelTargetCustomers= "SelectedLevelTargetCustomers";
    public static readonly string selectedLevelTotalCustomers = "SelectedLevelTotalCustomers";
    
    public static readonly string numberForGiveDataToGP = "NumberForGiveDataToGP";


    public static readonly string envoinmentEffectNumber = "EnvoinmentEffectNumber";

    /// <summary>
    /// checkForWatchVideo has no initializer, so it stays null until some code assigns it; calling
    /// a method on it before then throws.
    /// </summary>
    public static string checkForWatchVideo;
    public static readonly string checkForShop = "Shop";

    //In App Purchase
    public static readonly string unlockEverythingKey = "com.melrovik.breakfast.maker.island.cooking.story.unlockeverything";
    /// <summary>
    /// Together with unlockEverythingKey and removeAdsKey, these give one identifier for each of
    /// five purchases, and the LM group below repeats the same five under separate identifiers.
    /// </summary>
    public static readonly string buySmallPackOfCoinsKey= "com.melrovik.streetfood.cooking.chef.buysmallpack";
    public static readonly string buyMediumPackOfCoinsKey = "com.melrovik.streetfood.cooking.chef.buymediumpack";
    public static readonly string buyLargePackOfCoinsKey = "com.melrovik.streetfood.cooking.chef.buylargepack";
    public static readonly string removeAdsKey= "com.melrovik.breakfast.maker.island.cooking.story.removeads";

    //In App Purchase For LM
    public static readonly string unlockEverythingKeyLM = "com.melrovik.streetfood.cooking.chef.unlockeverythinglt";
    public static readonly string buySmallPackOfCoinsKeyLM = "com.melrovik.streetfood.cooking.chef.buysmallpacklt";
    public static readonly string buyMediumPackOfCoinsKeyLM = "com.melrovik.streetfood.cooking.chef.buymediumpacklt";
    public static readonly string buyLargePackOfCoinsKeyLM = "com.melrovik.streetfood.cooking.chef.buylargepacklt";
    public static readonly string removeAdsKeyLM = "com.melrovik.streetfood.cooking.chef.removeadslt";


    /// <summary>
    /// Despite the is prefix, these hold names for the ad-removal and unlock-all flags, not the
    /// flag values themselves.
    /// </summary>
    public static readonly string isRemoveAds = "isAdsRemoved";
    public static readonly string isunlockAll = "isunlockAll";



    public static readonly string dialogueCounter = "DialogueCounter";
    public static readonly string adsCounter = "AdsCounter";
    public static readonly string isCoinsGivenToUser = "IsCoinsGivenToUser";
    public static readonly string isLimmmitedOfferDialogueShown = "IsLimmmitedOfferDialogueShown";

    /// <summary>
    /// The tutorial names are plain static strings without readonly, so any script can reassign
    /// them.
    /// </summary>
    public static string level1Turial ="Level1Tutorial";
    public static string level2Turial="Level2Tutorial";
    public static string level3Turial="Level3Tutorial";
    public static string level4Turial="Level4Tutorial";
    public static string level5Turial="Level5Tutorial";
    public static string level6Turial="Level6Tutorial";
    public static string level7Turial="Level7Tutorial";

}
