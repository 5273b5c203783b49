/*
 * Static per-round coin and piece counts, each with a missed flag.
 */
using UnityEngine;

public class AchievementRequirements : MonoBehaviour {

    public static int coinThisRound;
    public static bool coinWasMissed;

    public static int pieceThisRound;
    public static bool pieceWasMissed;
}
