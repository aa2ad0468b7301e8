using UnityEngine;

using System.Collections;


/**
* This class is used to dispatch events to other game components. This
* component will send events through the Event Dispatcher.
*
*/
public class OnObjectClick : MonoBehaviour
{
    void Start ()
    {
        gameObject.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(onTouch);
    }

    public void onTouch()
    {
        StartCoroutine(this.sendTouchEvent());
    }

    public IEnumerator sendTouchEvent() 
    {
        // The short delay lets button feedback play before listeners react.
        yield return new WaitForSeconds(.1f);

        ITouchEvent e = new ITouchEvent();
        e.game_object = this.gameObject;

        GameEngine.Instance.event_dispatcher.dispatch(e);
    }
}
