/*
 * Shared helpers: a cached lookup of the player, signed angle differences with wrap-around, a
 * line-of-sight test against buildings, a three-way maximum and a material swap on a renderer.
 * CalcAngleDiff first brings both angles into [-180, 180] with LimitAngleValue, then picks a
 * formula by the range each falls in.
 */
using UnityEngine;

public class Utils
{
    protected static PlayerController player = null;
    public static PlayerController Player {
        get {
            // The search by the Player tag runs on first use and again whenever the cached
            // reference compares equal to null, as Unity reports for destroyed objects.
            if (player == null) {
                GameObject playerObj = GameObject.FindGameObjectWithTag(Tags.PLAYER);
                player = playerObj.GetComponent<PlayerController>();
            }

            return player;
        }
    }

    /// <summary>
    /// Returns the signed turn from alpha1 to alpha2 in degrees, going across 180 when that way is
    /// shorter. For example, 170 to -170 takes the (90, 180) branch and gives 360 + (-170) - 170 =
    /// 20, while -170 to 170 gives 170 + 170 - 360 = -20. A NaN input matches no branch and returns
    /// 0.
    /// </summary>
    public static float CalcAngleDiff(float alpha1, float alpha2)
    {
        alpha1 = LimitAngleValue(alpha1);
        alpha2 = LimitAngleValue(alpha2);

        // With alpha1 at 0 the difference is alpha2 itself, already in range.
        if (alpha1 == 0)
            return(alpha2);

        if (alpha1 > 0 && alpha1 < 90) {
            if (alpha2 == -180)
                return(180 - alpha1);
            else if (alpha2 > -180 && alpha2 < -90)
                if (alpha1 - alpha2 <= 180)
                    return(alpha2 - alpha1);
                else
                    return(360 + alpha2 - alpha1);
            else
                return(alpha2 - alpha1);
        }

        if (alpha1 == 90) {
            if (alpha2 >= -180 && alpha2 < -90)
                return(270 + alpha2);
            else
                return(alpha2 - alpha1);
        }

        if (alpha1 > 90 && alpha1 < 180) {
            if (alpha2 == -180)
                return(180 - alpha1);
            else if (alpha2 > -180 && alpha2 < -90)
                return(360 + alpha2 - alpha1);
            else if (alpha2 == -90)
                return(270 - alpha1);
            else if (alpha2 > -90 && alpha2 < 0) {
                if (alpha1 - alpha2 <= 180)
                    return(alpha2 - alpha1);
                else
                    return(360 + alpha2 - alpha1);
            } else
                return(alpha2 - alpha1);
        }

        if (alpha1 == 180) {
            if (alpha2 >= 0 && alpha2 <= 180)
                return(alpha2 - alpha1);
            else
                return(180 + alpha2);
        }

        if (alpha1 == -180) {
            if (alpha2 == 180)
                return(0);
            else if (alpha2 > 0 && alpha2 < 180)
                return(alpha2 - 180);
            else
                return(alpha2 - alpha1);
        }

        if (alpha1 > -180 && alpha1 < -90) {
            if (alpha2 > 0 && alpha2 < 90) {
                if (alpha2 - alpha1 <= 180)
                    return(alpha2 - alpha1);
                else
                    return(alpha2 - alpha1 - 360);
            } else if (alpha2 >= 90 && alpha2 <= 180)
                return(alpha2 - alpha1 - 360);
            else
                return(alpha2 - alpha1);
        }

        if (alpha1 == -90) {
            if (alpha2 == 180)
                return(-90);
            else
                if (alpha2 > 90 && alpha2 < 180)
                return(alpha2 - alpha1 - 360);
            else
                return(alpha2 - alpha1);
        }

        if (alpha1 > -90 && alpha1 < 0) {
            if (alpha2 > 90 && alpha2 < 180) {
                if (alpha2 - alpha1 <= 180)
                    return(alpha2 - alpha1);
                else
                    return(alpha2 - alpha1 - 360);
            } else if (alpha2 == 180)
                return(alpha2 - alpha1 - 360);
            else
                return(alpha2 - alpha1);
        }

        return(0);
    }

    /// <summary>
    /// Determines whether the specified origin can see player.
    /// </summary>
    /// <returns><c>true</c> if this instance is player visible the specified origin; otherwise, <c>false</c>.</returns>
    /// <param name="origin">Origin.</param>
    public static bool IsPlayerVisible(Vector3 origin)
    {
        Vector3 target = Player.transform.position;
        // Both points are set to height 2 so the ray runs level; origin is a copy, so the caller's
        // vector is unchanged.
        target.y = origin.y = 2;
        Vector3 direction = (target - origin).normalized;

        float distance = Vector3.Distance(origin, target);
        // RaycastAll reports every collider along the segment; only a hit tagged Building blocks
        // sight, so any other hit is ignored.
        RaycastHit[] hits = Physics.RaycastAll(origin, direction, distance);

        if (hits.Length == 0) { //no obstacles
            return true;
        } else {
            for (int i = 0; i < hits.Length; ++ i) {
                if (hits[i].collider.CompareTag(Tags.BUILDING)) { //blocked by a building
                    return false;
                }
            }
            
            return true;
        }
    }

    /// <summary>
    /// Adds or subtracts 360 until the angle is in [-180, 180]: 370 becomes 10, and -540 becomes
    /// -180 because the loop stops once the value is no longer below -180.
    /// </summary>
    protected static float LimitAngleValue(float alpha)
    {
        if (alpha >= -180 && alpha <= 180)
            return(alpha);

        if (alpha < -180) {
            while (alpha < -180)
                alpha += 360;
        } else {
            while (alpha > 180)
                alpha -= 360;
        }

        return(alpha);
    }

    public static float Max(float v1, float v2, float v3)
    {
        return(Mathf.Max(v1, Mathf.Max(v2, v3)));
    }

    public static void ReplaceMaterial(Renderer renderer, int materialIdx, Material newMaterial)
    {
        // Renderer.materials returns a copy of the array, so the change takes effect only once the
        // edited array is assigned back.
        Material[] materials = renderer.materials;

        materials [materialIdx] = newMaterial;

        renderer.materials = materials;
    }
}
