using UnityEngine.Monetization;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class MonetizationInitialize : MonoBehaviour
{


    string androidGameId = "YOUR_ANDROID_GAME_ID";
    string iOSGameId = "YOUR_IOS_GAME_ID";
    // Start is called before the first frame update
    void Start()
    {
        // Caps rendering at 60 frames per second on every platform.
        Application.targetFrameRate = 60;
        if (Application.platform == RuntimePlatform.Android)
        {
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()

     // requests an ID token be generated.  This OAuth token can be used to
     // identify the player to other services such as Firebase.
     .RequestIdToken()
     .Build();

            PlayGamesPlatform.InitializeInstance(config);
            PlayGamesPlatform.Activate();

            // The sign-in result is ignored, so the game runs the same whether or not sign-in
            // succeeds.
            Social.localUser.Authenticate((bool success) => {
            });

            // The second argument turns test mode off.
            Monetization.Initialize(androidGameId, false);

            
        }
        else
        {
            // Every platform that is not Android, including the editor, uses the iOS id.
            Monetization.Initialize(iOSGameId, false);
            
        }
    }
}
