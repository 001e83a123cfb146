/*
 * Starts social sign-in on LogIn and, only when it succeeds, runs this object's ScreenTransition.
 */
using UnityEngine;

public class scrLogin : MonoBehaviour
{

    public void LogIn()
    {
        SocialManager.StartAuthentification( OnLogin, false );
    }

    public void OnLogin( bool Success )
    {
        if (Success)
        {
            gameObject.GetComponent<ScreenTransition>().Execute();
        }
    }
}
