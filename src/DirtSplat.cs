/*
 * Builds a random dirt overlay on a renderer, lets the player rub it off with the mouse, then
 * fades it away. SetupTexture starts SetTexture, which blends five randomly chosen samples into a
 * 256×256 texture and reveals it by animating the fade shader's _Cutoff. It then turns on erasing
 * and starts WaitAndFade. While erasing is on, Update turns the mouse position into texel
 * coordinates and PaintTexture lowers alpha in a square around that point. The canSplat and
 * canErase flags keep these phases in order, and LevelReset sets both back to their idle values.
 */
using UnityEngine;
using System.Collections;

public class DirtSplat : MonoBehaviour
{
    /// <summary>
    /// Seconds between the end of the intro and the start of the fade; this is the window in which
    /// the player can erase.
    /// </summary>
    public float waitTime = 1.0f;
    public Texture2D eraserTexture, smallEraser;
    public Shader fadeShader, normalShader;
    public Renderer dirtRenderer;
    /// <summary>
    /// Each curve is played from time 0 to the time of its last key: introCurve drives _Cutoff and
    /// fadeCurve drives the colour alpha.
    /// </summary>
    public AnimationCurve introCurve, fadeCurve; 
    public Texture2D[] sampleTextures, smallSampleTextures;
    public static DirtSplat Singleton;

    /// <summary>
    /// canSplat blocks a new splat while one is running. canErase is true only from the end of the
    /// intro until the fade finishes.
    /// </summary>
    bool canSplat = true, canErase;
    /// <summary>
    /// brushRadius is the half-width of the erased square in texels. updateRate is how many
    /// PaintTexture calls happen between uploads of the mask to the GPU.
    /// </summary>
    int updateIndex, brushRadius = 64, updateRate = 4, minX, maxX, minY, maxY, textureSize;
    Texture2D texture;
    Color[] eraserPixels;
    Texture2D[] dirtTextures;

    /// <summary>
    /// The first enabled instance becomes Singleton. Any later one destroys its own GameObject, so
    /// WhirlWind always talks to one instance.
    /// </summary>
    void OnEnable ()
    {
        if (Singleton == null)
        {
            Singleton = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// The slot is cleared only when this instance holds it, so a duplicate being disabled cannot
    /// clear it.
    /// </summary>
    void OnDisable ()
    {
        if (Singleton == this)
        {
            Singleton = null;
        }
    }

    void Awake ()
    {
        textureSize = 256;
        dirtTextures = sampleTextures;

        if (eraserTexture)
        {
            // PaintTexture returns early while this array is null, so no eraser texture means no
            // erasing.
            eraserPixels = eraserTexture.GetPixels(0, 0, eraserTexture.width, eraserTexture.height);
        }
    }

    void Start ()
    {
        // init
        dirtRenderer.material.shader = normalShader;
        transform.localPosition = Vector3.forward * 10.6f;
        minX = 10;
        // maxX and maxY are only starting values; SetTexture recomputes both for each sample it
        // places.
        maxX = textureSize - eraserTexture.width;
        minY = 10;
        maxY = textureSize - eraserTexture.width;

    }

    /// <summary>
    /// Screen coordinates are scaled to texture space. For example, mouse x 480 on a 960-pixel-wide
    /// screen with a 256-texel texture gives xCenter 128.
    /// </summary>
    void Update ()
    {
        // if mouse press
        if (canErase && Input.GetMouseButton(0) && texture != null)
        {
            // calc mouse coords
            int xCenter = (int)(Input.mousePosition.x / Screen.width * texture.width);
            int yCenter = (int)(Input.mousePosition.y / Screen.height * texture.height);

            // paint
            PaintTexture(xCenter, yCenter);
        }
    }

    /// <summary>
    /// Runs at the end of SetTexture. When it finishes, the flags are back in the state that allows
    /// a new splat.
    /// </summary>
    IEnumerator WaitAndFade ()
    {
        yield return new WaitForSeconds(waitTime);
        dirtRenderer.material.shader = normalShader;
        dirtRenderer.material.mainTexture = texture;

        if(Tutorial.Singleton != null)
        {
            Tutorial.Singleton.HideTutorial();
        }
        // fade effect
        float time = 0;
        // Alpha follows fadeCurve once per frame until the curve's last key time has passed.
        while(time < fadeCurve[fadeCurve.length-1].time)
        {
            float alphaFromCurve = fadeCurve.Evaluate(time);
            dirtRenderer.material.SetColor("_Color", new Color(1, 1, 1, alphaFromCurve));
            time += Time.deltaTime;
            yield return null;
        }
        // Sets alpha to exactly 0, because the last evaluated frame may stop short of the curve's
        // end value.
        dirtRenderer.material.SetColor("_Color", new Color(1, 1, 1, 0.0f));
        canSplat = true;
        canErase = false;
    }

    void PaintTexture (int _xCenter, int _yCenter)
    {
        // if eraser doesn't exist, exit
        if (eraserPixels == null)
        {
            return;
        }
            
        // This is the same Texture2D that SetTexture and WaitAndFade assigned, so erasing edits
        // the splat in place.
        Texture2D mask = (Texture2D)dirtRenderer.material.mainTexture;

        // The square is clipped to the texture. For example, center 128 with radius 64 gives x
        // from 64 to 192, a width of 128.
        int xmin = Mathf.Max(_xCenter - brushRadius, 0);
        int xmax = Mathf.Min(_xCenter + brushRadius, mask.width - 1);
        int ymin = Mathf.Max(_yCenter - brushRadius, 0);
        int ymax = Mathf.Min(_yCenter + brushRadius, mask.height - 1);

        if (xmin >= mask.width - 1 || ymin >= mask.height)
        {
            return;
        }
                
        int width = Mathf.Clamp(xmax - xmin, 0, textureSize);
        int height = Mathf.Clamp(ymax - ymin, 0, textureSize);                
        // Reads only the clipped block, so the loop works on a local array indexed row by row with
        // stride width.
        Color[] pix = mask.GetPixels(xmin, ymin, width, height);

        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                int pixIndex = Mathf.Clamp(y * width + x, 0, pix.Length - 1);
                float eraserAlpha = eraserTexture.GetPixel(Mathf.Clamp(x, 0, eraserTexture.width), Mathf.Clamp(y, 0, eraserTexture.height)).a;
                float alphaScale = Mathf.Max(1 - eraserAlpha, 0);
                // Multiplies the dirt alpha by one minus the eraser alpha: eraser alpha 1 clears
                // the pixel, and 0.5 halves it.
                pix[pixIndex].a *= alphaScale;

                // Any pixel left below 0.2 alpha is set to fully clear, so faint leftovers vanish
                // instead of fading forever.
                if (pix[pixIndex].a < 0.2f)
                {
                    pix[pixIndex] = new Color(0, 0, 0, 0);
                }
            }
        }

        mask.SetPixels(xmin, ymin, width, height, pix);
        // SetPixels changes only the CPU copy. Apply uploads it, here on every fourth call, so
        // some strokes show up a few frames late.
        updateIndex++;

        if (updateIndex >= updateRate)
        {
            updateIndex = 0;
            mask.Apply();
        }

        dirtRenderer.material.mainTexture = mask;
    }

    /// <summary>
    /// Ignored while a splat is already running or visible, so repeated triggers cannot stack
    /// coroutines.
    /// </summary>
    public void SetupTexture ()
    {
        if(canSplat)
        {
            StartCoroutine(SetTexture());
        }
    }

    IEnumerator SetTexture ()
    {
        if (dirtTextures == null || dirtTextures.Length < 1)
        {
            Debug.LogError("Dirt Textures null");
            yield break;
        }

        // Set only after the sample check, so a failed start leaves a new splat still allowed.
        canSplat = false;

        texture = new Texture2D(textureSize, textureSize);
        // Starts from a fully transparent canvas that the samples are blended onto.
        Color[] colors = new Color[texture.width * texture.height];
        for (int i = 0; i < colors.Length; i++)
        {
            colors[i] = Color.clear;
        }

        for (int sampleIndex = 0; sampleIndex < 5; sampleIndex++) 
        {
            // Samples are picked at random with repeats allowed; Random.Range with ints never
            // returns the upper bound.
            Texture2D tempTexture = dirtTextures[Random.Range(0, dirtTextures.Length)];
            Color[] tempTextureColors = tempTexture.GetPixels();
            // Keeps the sample inside the canvas. For example, a 64-texel sample gives maxX 256 −
            // 64 − 1 = 191, so the start x lies in 10..190.
            maxX = texture.width - tempTexture.width - 1;
            maxY = texture.height - tempTexture.height - 1;

            int startPixelX = Random.Range(minX, maxX);
            int startPixelY = Random.Range(minY, maxY);
            // Flat index of the sample's lower-left corner in the canvas; rows are texture.width
            // apart.
            int startIndex = startPixelY * texture.width + startPixelX;
            
            for (int x = 0; x < tempTexture.width; x++)
            {
                for (int y = 0; y < tempTexture.height; y++)
                {
                    int index = y * tempTexture.width + x;
                    // The row offset uses the canvas width, so each sample row lands on its own
                    // canvas row.
                    int textureIndex = y * texture.width + x;
                    // The colour channels use source-over blending weighted by the sample's alpha.
                    // The new alpha is the sample alpha squared plus the old alpha times one minus
                    // the sample alpha.
                    colors[startIndex + textureIndex] = new Color(
                        tempTextureColors[index].r * tempTextureColors[index].a + colors[startIndex + textureIndex].r * (1f - tempTextureColors[index].a),
                        tempTextureColors[index].g * tempTextureColors[index].a + colors[startIndex + textureIndex].g * (1f - tempTextureColors[index].a),
                        tempTextureColors[index].b * tempTextureColors[index].a + colors[startIndex + textureIndex].b * (1f - tempTextureColors[index].a),
                        tempTextureColors[index].a * tempTextureColors[index].a + colors[startIndex + textureIndex].a * (1f - tempTextureColors[index].a));
                }
            }

            // Waits one frame after each sample, spreading the five blends over five frames.
            yield return null;
        }

        texture.SetPixels(0, 0, texture.width, texture.height, colors);
        texture.Apply();

        dirtRenderer.material.mainTexture = texture;
        dirtRenderer.material.SetColor("_Color", new Color(1, 1, 1, 1));
        // The fade shader is set only for the reveal; _Cutoff goes from 1 down to 1 minus the
        // clamped curve value.
        dirtRenderer.material.shader = fadeShader;

        float time = 0;

        while(time < introCurve[introCurve.length-1].time)
        {
            float scale = Mathf.Clamp(introCurve.Evaluate(time), 0, 1);
            dirtRenderer.material.SetFloat("_Cutoff", 1 - scale);
            time += Time.deltaTime;
            yield return null;
        }

        dirtRenderer.material.shader = normalShader;
        // Erasing is switched on only once the reveal is done, together with the wipe hint.
        canErase = true;

        if(Tutorial.Singleton != null)
        {
            Tutorial.Singleton.ShowWipeTutorial();
        }
        
        // Chained rather than run inline, so LevelReset's StopAllCoroutines also stops the fade.
        StartCoroutine(WaitAndFade());       
    }

    public void LevelReset ()
    {
        // Stops any running intro or fade, then puts the shader, alpha and flags back to their
        // idle values.
        StopAllCoroutines();
        dirtRenderer.material.shader = normalShader;
        dirtRenderer.material.SetColor("_Color", new Color(1, 1, 1, 0.0f));
        canSplat = true;
        canErase = false;
    }
}
