/*
 * Moves the object tagged "Player" while one of six direction buttons is held. A press records the
 * target and sets a held flag, and a release clears it. While the flag is set, Update calls the
 * move that matches this GameObject's name every frame. Each move projects the target into screen
 * space with the main camera, shifts it there, and projects it back into the world.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class PictureController : MonoBehaviour,IPointerDownHandler,IPointerUpHandler{

    private bool bDown;

    private GameObject objtarget;

    private Vector3 posTemp;

    /// <summary>
    /// The target is looked up again on every press, so the move applies to whichever object
    /// carries the "Player" tag at that moment.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        bDown = true;

        // 조정할 블록 찾기
        objtarget = GameObject.FindGameObjectWithTag("Player");
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        bDown = false;
    }
    void Update()
    {       
        // The name of the GameObject holding this component picks the direction; any name other
        // than the six listed makes Update do nothing.
        if(bDown)
        {
            if (gameObject.name == "Left")
            {
                // 왼쪽
                PictureMoveLeft();
                return;
            }
            else if (gameObject.name == "Right")
            {
                // 오른쪽
                PictureMoveRight();
                return;
            }
            else if (gameObject.name == "Up")
            {
                // 위로
                PictureMoveUp();
                return;
            }
            else if (gameObject.name == "Down")
            {
                // 아래로
                PictureMoveDown();
                return;
            }
            else if (gameObject.name == "Forward")
            {
                // 앞쪽으로(카메라쪽으로)
                PictureMoveForward();
                return;
            }
            else if (gameObject.name == "Back")
            {
                // 뒤쪽으로(카메라쪽 반대)
                PictureMoveBack();
                return;
            }
        }        
    }

    #region 앞, 뒤 이동
    /// <summary>
    /// The offsets are in screen space, and x and y change by 3 pixels per frame. The world
    /// distance covered therefore grows with the target's depth and with the frame rate.
    /// </summary>
    public void PictureMoveLeft()
    {
        if (CameraManager.Instance == null)
            return;

        posTemp = CameraManager.Instance.GetMainCamera().WorldToScreenPoint(objtarget.transform.position);
        posTemp.x -= 3;
        objtarget.transform.position = CameraManager.Instance.GetMainCamera().ScreenToWorldPoint(posTemp);
    }

    public void PictureMoveRight()
    {
        if (CameraManager.Instance == null)
            return;

        posTemp = CameraManager.Instance.GetMainCamera().WorldToScreenPoint(objtarget.transform.position);
        posTemp.x += 3;
        objtarget.transform.position = CameraManager.Instance.GetMainCamera().ScreenToWorldPoint(posTemp);
    }

    public void PictureMoveUp()
    {
        if (CameraManager.Instance == null)
            return;

        posTemp = CameraManager.Instance.GetMainCamera().WorldToScreenPoint(objtarget.transform.position);
        posTemp.y += 3;
        objtarget.transform.position = CameraManager.Instance.GetMainCamera().ScreenToWorldPoint(posTemp);
    }

    public void PictureMoveDown()
    {
        if (CameraManager.Instance == null)
            return;

        posTemp = CameraManager.Instance.GetMainCamera().WorldToScreenPoint(objtarget.transform.position);
        posTemp.y -= 3;
        objtarget.transform.position = CameraManager.Instance.GetMainCamera().ScreenToWorldPoint(posTemp);
    }

    public void PictureMoveForward()
    {
        if (CameraManager.Instance == null)
            return;

        // Screen-space z is the distance from the camera in world units. Subtracting 1 brings the
        // target one unit closer to the camera each frame, and adding 1 in PictureMoveBack pushes
        // it away.
        posTemp = CameraManager.Instance.GetMainCamera().WorldToScreenPoint(objtarget.transform.position);
        posTemp.z -= 1;
        objtarget.transform.position = CameraManager.Instance.GetMainCamera().ScreenToWorldPoint(posTemp);
    }

    public void PictureMoveBack()
    {
        if (CameraManager.Instance == null)
            return;

        posTemp = CameraManager.Instance.GetMainCamera().WorldToScreenPoint(objtarget.transform.position);
        posTemp.z += 1;
        objtarget.transform.position = CameraManager.Instance.GetMainCamera().ScreenToWorldPoint(posTemp);
    }

    #endregion
}
