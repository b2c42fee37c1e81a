/*
 * Stores a named brush preset's scale, distance, spacing, texture and detail as inspector fields,
 * with no logic.
 */
using UnityEngine;

public class PlaygroundBrushPresetC : MonoBehaviour
{
    public string presetName = "Brush";
    public float scale = 1f;
    public float distance = 10000f;
    public float spacing = 0.1f;
    public bool exceedMaxStopsPaint;
    public Texture2D texture;
    public ParticlePlayground.BRUSHDETAILC detail;
}
