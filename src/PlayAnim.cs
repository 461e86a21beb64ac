/*
 * Holds the object in its Hide state, with its Button (if any) disabled, then plays a named
 * Animator state after a delay.
 */
using UnityEngine;
using UnityEngine.UI;
 
public class PlayAnim : MonoBehaviour {
    [SerializeField] float startDelay;
    [SerializeField] bool autoStart;
    [SerializeField] string animName;
    
    Animator anim;
    Button button;
    // Use this for initialization
    void Awake () {
        anim = GetComponent<Animator>();
        button = GetComponent<Button>();
 
        anim.Play("Hide");
 
        if(button != null)
        {
            button.interactable = false;
        }
        
        // Without autoStart nothing here plays the animation, so the button stays disabled.
        if(autoStart)
        {
            Invoke("PlayAnimation", startDelay);
            // BubbleEnd enables the button again one second after the animation starts.
            Invoke("BubbleEnd", startDelay + 1f);
        }
    }
 
    void PlayAnimation()
    {
        anim.Play(animName);
        if(button != null)
        {
            button.interactable = true;
        }
    }
 
    void BubbleEnd()
    {
        if(button != null)
        {
            button.interactable = true;
        }
    }
}
