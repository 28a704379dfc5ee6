/*
 * Reveals a fixed line of text one character at a time. Start calls ToggleShuffleState once with
 * no delay. Because isShuffling is false at that point, ShuffleText runs and starts
 * UpdateShuffleText on a 0.01 s repeat. That update raises a shared progress value from 0 to 1,
 * shows that fraction of the string, and then cancels itself and resets the state.
 */
using TMPro;
using UnityEngine;

public class SelfWritingText : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI textMesh;
    private string originalText = "maybe you're not immortal";
    private string shuffledText;
    private bool isShuffling = false;
    private float shuffleSpeed = 1f;
    /// <summary>
    /// Makes the first reverse step show an empty string instead of the full text.
    /// </summary>
    private bool firstOp =true;
    /// <summary>
    /// Shared between both directions, so only one of them should run at a time.
    /// </summary>
    private float shuffleProgress = 0f;

    private void Start()
    {
        Invoke("ToggleShuffleState", 0f);
    }

    private void ToggleShuffleState()
    {
        if (isShuffling)
        {
            
            UnshuffleText();
        }
        else
        {
            ShuffleText();
        }
    }

    private void ShuffleText()
    {
        isShuffling = true;
        InvokeRepeating("UpdateShuffleText", 0f, 0.01f);
    }
    private void UnshuffleText()
    {
        isShuffling = true;
        InvokeRepeating("UpdateUnshuffleText", 0f, 0.01f);
    }

    private void UpdateShuffleText()
    {
        // Progress grows by frame time rather than by the 0.01 s repeat interval, so at speed 1
        // the reveal takes about one second.
        shuffleProgress += Time.deltaTime * shuffleSpeed;
        // The string has 25 characters, so progress 0.4 shows 10 characters ("maybe you'"). The
        // clamp stops progress past 1 from going beyond the string length.
        int charCount = Mathf.Clamp((int)(originalText.Length * shuffleProgress), 0, originalText.Length);
        shuffledText = originalText.Substring(0, charCount);
        textMesh.text = shuffledText;

        if (shuffleProgress >= 1f)
        {
            isShuffling = false;
            shuffleProgress = 0f;
            CancelInvoke("UpdateShuffleText");
        }
    }

    private void UpdateUnshuffleText()
    {
        shuffleProgress += Time.deltaTime * shuffleSpeed;
        // This is the reverse of the reveal: progress 0.4 leaves 15 characters visible.
        int charCount = Mathf.Clamp((int)(originalText.Length * (1f - shuffleProgress)), 0, originalText.Length);
        shuffledText = originalText.Substring(0, charCount);
        if(firstOp){
            textMesh.text = "";
            firstOp=false;
        }else{
            textMesh.text = shuffledText;
        }
        
        
        if (shuffleProgress >= 1f)
        {
            isShuffling = false;
            shuffleProgress = 0f;
            CancelInvoke("UpdateUnshuffleText");
        }
    }
}
