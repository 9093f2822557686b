/*
 * Drives a menu button tied to platform game services. Each frame it refreshes its sprite from the
 * connection state, and a touch that begins inside its 2D collider runs the action chosen by
 * btnFunction. Cloud save and load first go through connectionChecker when there is no connection,
 * so the tap starts a sign-in instead. Reset asks for confirmation in a native dialog, and the
 * reset itself happens only in the matching close handler, which unsubscribes itself.
 */
using UnityEngine;

public class gameservicesButtonPressed : MonoBehaviour
{
    public Sprite disconnected;
    public Sprite connected;
    /// <summary>
    /// Used instead of the two sprites above only when running as an iPhone player.
    /// </summary>
    public Sprite appleDisconnected;
    public Sprite appleConnected;

    // SPRITE NOT BEING AFFECTED IF keepSprite == true
    public bool keepSprite = true;


    /// <summary>
    /// Defaults to a single leaderboard and is set per button in the Inspector.
    /// </summary>
    public buttonFunction btnFunction = buttonFunction.ShowLeaderboard;

    /// <summary>
    /// Numbering starts at 1, so the enum's default value 0 is not a named member.
    /// </summary>
    public enum buttonFunction
    {
        ShowLeaderboards = 1,
        ShowLeaderboard = 2,
        ShowAchievements = 3,
        Connect_Disconnect = 4,
        UpdateState = 5,
        LoadState = 6,
        ResetState = 7
    }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Called every frame from Update, so the sprite follows connection changes without any event;
    /// with keepSprite at its default of true it returns at once and the scene's sprite stays.
    /// </summary>
    void checkConnection ()
    {
        if (keepSprite) return;

        // Update sprite
        if (gameServicesManager.isConnected())
        {
            // Every platform other than iPhone, including the editor, gets the generic sprites.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
                GetComponent<SpriteRenderer>().sprite = appleConnected;
            else
                GetComponent<SpriteRenderer>().sprite = connected;
        }
        else
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
                GetComponent<SpriteRenderer>().sprite = appleDisconnected;
            else
                GetComponent<SpriteRenderer>().sprite = disconnected;
        }
    }

    // Update is called once per frame
    void Update()
    {
        checkConnection();

        // Android implementation for touch functionality
        if (Input.touchCount > 0)
        {
            // Reacts on Began rather than Ended, so the action fires as the finger lands; only the
            // first touch is checked.
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                // The screen position must be in world space before it can be tested against the
                // 2D collider.
                Vector3 touchToWorldPoint = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                if (GetComponent<Collider2D>().OverlapPoint(touchToWorldPoint))
                {
                    // An unlisted value falls to default and does nothing.
                    switch (btnFunction)
                    {
                        case buttonFunction.ShowLeaderboards:
                            gameServicesManager.showLeaderboards();
                            break;

                        case buttonFunction.ShowLeaderboard:
                            gameServicesManager.showLeaderboard();
                            break;

                        case buttonFunction.ShowAchievements:
                            gameServicesManager.showAchievements();
                            break;

                        case buttonFunction.Connect_Disconnect:
                            connectionChecker();
                            break;

                        case buttonFunction.UpdateState:
                            // Without a connection the tap becomes a connect attempt and returns,
                            // so no save message is shown.
                            if (!gameServicesManager.isConnected())
                            {
                                connectionChecker();
                                return;
                            }
                            gameServicesManager.updateCloudState();
                            gameServicesManager.showMessage("Saving to Cloud...");
                            break;

                        case buttonFunction.LoadState:
                            if (!gameServicesManager.isConnected())
                            {
                                connectionChecker();
                                return;
                            }
                            gameServicesManager.loadCloudState();
                            gameServicesManager.showMessage("Attempting to load Cloud save...");
                            break;

                        // Both dialogs sit behind platform checks, so on any other platform, such
                        // as the editor, this case shows nothing and never resets.
                        case buttonFunction.ResetState:
                            // Are you sure you want to reset the game?
                            // Show default ios dialog
                            if (Application.platform == RuntimePlatform.IPhonePlayer)
                            {
                                // Nothing is reset here; the reset waits for the user's answer in
                                // onDialogCloseiOS.
                                IOSDialog dialog = IOSDialog.Create("Cloud save",
                                             "Are you sure you want to delete your cloud save?");
                                dialog.addEventListener("complete", onDialogCloseiOS);
                            }

                            // Show default android dialog
                            if (Application.platform == RuntimePlatform.Android)
                            {
                                // As on iOS, the reset waits for the answer in OnDialogClose.
                                AndroidDialog adialog = AndroidDialog.Create("Cloud save", "Are you sure you want to delete your cloud save?");
                                adialog.addEventListener("complete", OnDialogClose);
                            }

                            break;

                        default:
                            // Invalid button :(
                            break;
                    }
                }
            }
        }
    }

    void onDialogCloseiOS(CEvent e)
    {
        IOSDialog dialog = e.dispatcher as IOSDialog;
        // Unsubscribes from the closed dialog before acting, since each press creates a new dialog
        // with its own listener.
        dialog.removeEventListener("complete", onDialogCloseiOS);
        // e.data is unboxed to int before the cast to the result enum; any result other than YES
        // or NO falls through the switch with no message.
        IOSDialogResult result = (IOSDialogResult)((int)e.data);
        switch (result)
        {
            case IOSDialogResult.YES:
                gameServicesManager.resetCloudState();
                gameServicesManager.showMessage("Resetting Cloud save");
                break;
            case IOSDialogResult.NO:
                gameServicesManager.showMessage("Reset cancelled");
                break;
        }
    }

    void OnDialogClose(CEvent e)
    {
        AndroidDialog dialog = e.dispatcher as AndroidDialog;
        dialog.removeEventListener("complete", OnDialogClose);

        // Same pattern as the iOS handler, using the Android dialog and result types.
        AndroidDialogResult result = (AndroidDialogResult)((int)e.data);
        switch (result)
        {
            case AndroidDialogResult.YES:
                gameServicesManager.resetCloudState();
                gameServicesManager.showMessage("Resetting Cloud save");
                break;
            case AndroidDialogResult.NO:
                gameServicesManager.showMessage("Reset cancelled");
                break;
        }
    }

    /// <summary>
    /// Connects, or reports an existing connection, per platform: iOS asks gameServicesManager,
    /// while Android reads the Google Play connection state directly. On any other platform it does
    /// nothing.
    /// </summary>
    void connectionChecker()
    {
        // iOS
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (gameServicesManager.isConnected ())
                IOSNativePopUpManager.showMessage("Status", "You are already connected!");
            else
                GameCenterManager.init();
        }

        // Android
        if (Application.platform == RuntimePlatform.Android)
        {
            if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
                AndroidNative.ShowToastNotification ("You are already connected!");
            else
            {
                // The toast is shown right after the connect call and does not wait for its
                // outcome.
                GooglePlayConnection.instance.connect();
                AndroidNative.ShowToastNotification("connecting");
            }
        }
    }
}
