/*
 * Handles the player's trigger contacts by tag, reading and updating the shared PlayerScript and
 * PlayerPowerManager singletons. Obstacles end the game unless a jetpack or blinking protects the
 * player. An active shield is consumed instead of ending the game, followed by a blink. Power-up
 * pickups enable their power and are destroyed, while coins add to the GUI count, play a sound and
 * are deactivated.
 */
using UnityEngine;

public class PlayerCollisionDetector : MonoBehaviour
{
    public ParticleEmitter coinPfx;

    void OnTriggerEnter(Collider other)
    {
        // Tags with no case here are ignored.
        switch(other.tag)
        {
            case "Side Collider":
                // Hitting a lane side, unless blinking, snaps the player back to the previous lane
                // and strips any active shield without starting a blink.
                if (!PlayerScript.instance.isBlinking)
                {
                    PlayerScript.instance.currentLane = PlayerScript.instance.previousLane;
                    if (PlayerScript.instance.Shield.activeSelf)
                    {
                        PlayerPowerManager.instance.DisableShield();
                    }
                }
                break;
            case "SmallBarigade":
                // With a shield, the shield is removed and BlinkPlayer is called. Without one, the
                // game ends with the DeathOne animation.
                if (!PlayerPowerManager.instance.isJetpackEnabled && !PlayerScript.instance.isBlinking)
                {
                    if (!PlayerScript.instance.Shield.activeSelf)
                    {
                        GameManager.instance.GameIsOver();
                        PlayerScript.instance.playerFBX.GetComponent<Animation>().Play("DeathOne");
                    }
                    else
                    {
                        PlayerPowerManager.instance.DisableShield();
                        PlayerScript.instance.BlinkPlayer();
                    }
                }
                break;
            case "LargeBarigade":
                // Same as small barricades, but also passed while rolling, and death plays
                // DeathTwo.
                if (!PlayerPowerManager.instance.isJetpackEnabled && !PlayerScript.instance.isRolling && !PlayerScript.instance.isBlinking)
                {
                    if (!PlayerScript.instance.Shield.activeSelf)
                    {
                        GameManager.instance.GameIsOver();
                        PlayerScript.instance.playerFBX.GetComponent<Animation>().Play("DeathTwo");
                    }
                    else
                    {
                        PlayerPowerManager.instance.DisableShield();
                        PlayerScript.instance.BlinkPlayer();
                    }
                }
                 break;
            // Trains follow the small-barricade rule, rolling gives no protection, and death plays
            // DeathTwo.
            case "Train":
                if (!PlayerPowerManager.instance.isJetpackEnabled && !PlayerScript.instance.isBlinking)
                {
                    if (!PlayerScript.instance.Shield.activeSelf)
                    {
                        GameManager.instance.GameIsOver();
                        PlayerScript.instance.playerFBX.GetComponent<Animation>().Play("DeathTwo");
                    }
                    else
                    {
                        PlayerPowerManager.instance.DisableShield();
                        PlayerScript.instance.BlinkPlayer();
                    }
                }
                 break;
            // This pickup and those below enable their power, then destroy the pickup object.
            case "MagnetPower":
                PlayerPowerManager.instance.EnableMagnet();
                Destroy(other.gameObject);
                 break;
            case "JatPackPower":
                PlayerPowerManager.instance.EnableJetPack();
                Destroy(other.gameObject);
                 break;
            case "Coin":
                GamePlayGUI.instance.OnCoinCollected();
                SoundFxManager.instance.coinCollectSound.Play();
                Invoke("StopCoinPfxEmission", 0.005f);
                // Coins are deactivated rather than destroyed like the power-up pickups.
                other.gameObject.SetActive(false);
                break;
            case "2xMultiplier":
                PlayerPowerManager.instance.Enable2xMultiplier();
                Destroy(other.gameObject);
                 break;
            case "Shield":
                PlayerPowerManager.instance.EnableShield();
                Destroy(other.gameObject);
                break;
            case "CoinDoubler":
                PlayerPowerManager.instance.EnableCoinDoubler();
                Destroy(other.gameObject);
                break;
        }
    }
    void StopCoinPfxEmission()
    {
    }
}
