/*
 * Turns Unity's per-frame touch list into three tracked slots, one for each e_Touch role, whose
 * position, drag, click and timing fields other code polls. A touch that begins is bound to the
 * move or buttonOption slot when that slot's input flag has just switched on, and otherwise to the
 * screen slot, by storing its finger ID in the slot. Later phases of that touch find the slot
 * again through the finger ID. Update must be called once per frame from outside, and pulses such
 * as bClick and m_bTouch last until the next call. Every field accessor goes through GetTouch and
 * the shared m_pTouch field.
 */
using UnityEngine;
using System.Collections.Generic;

public class CInput
{
    /// <summary>
    /// Slot roles. max is a count used to size m_lstTouch, not a slot, and screen is the catch-all
    /// that the Began loop stops before.
    /// </summary>
    public enum e_Touch
    {
        move,
        buttonOption,
        screen,
        max
    }
    /// <summary>
    /// Per-role state for one touch. A non-negative iFingerID binds the slot to the Unity finger
    /// with that ID until the touch ends.
    /// </summary>
    public class cTouch
    {
        public e_Touch                  eTouch;

        public bool                        bMovingStart;
        /// <summary>
        /// Latched true once the touch has strayed more than 10 units from v2StartPosition, and it
        /// stays true until the touch ends. It decides whether the end counts as a click or as a
        /// drag.
        /// </summary>
        public bool                        bMoving;

        public Vector2                   v2StartPosition;
        public Vector2                   v2MovePosition;
        /// <summary>
        /// Position from the previous Moved phase; v2DeltaPosition is v2MovePosition minus this.
        /// </summary>
        public Vector2                   v2PrevMovePosition;
        public Vector2                   v2DeltaPosition;

        /// <summary>
        /// Both hold Time.time values. fStartTime goes back to 0 when the touch ends, while
        /// fEndTime keeps the release time.
        /// </summary>
        public float                        fStartTime;
        public float                        fEndTime;

        /// <summary>
        /// Edge-detection pair read at Began: a touch is routed to this slot only when bInput is
        /// true and bPrevInput is false. UpdateTouchInput never writes either flag, so they change
        /// only through SetTouchInput and SetTouchPrevInput.
        /// </summary>
        public bool                        bPrevInput;
        public bool                        bInput;
        /// <summary>
        /// One-update pulse: set at the end of a touch that never dragged, and cleared at the start
        /// of the next UpdateTouchInput.
        /// </summary>
        public bool                        bClick;

        /// <summary>
        /// Free slots all hold -1, so GetTouch(-1) returns the first free slot rather than null.
        /// </summary>
        public int                          iFingerID = -1;
    }

    

    /// <summary>
    /// Filled once in the constructor with one slot per role in enum order, so a slot's index
    /// equals (int)eTouch. Nothing adds or removes slots afterwards.
    /// </summary>
    List<cTouch>    m_lstTouch = new List<cTouch>();

    /// <summary>
    /// True for the update in which at least one touch began. It is cleared at the start of each
    /// UpdateTouchInput and can also be written through the Touch, eventTouch and tutorialTouch
    /// setters.
    /// </summary>
    bool                    m_bTouch = false;

    /// <summary>
    /// Scratch reference that every accessor overwrites right after its lookup, so it carries
    /// nothing meaningful between calls.
    /// </summary>
    cTouch                m_pTouch = null;

    public CInput()
    {
        lock (m_lstTouch)
        {
            // max is 3, so this creates exactly three slots: move, buttonOption and screen.
            for (int i = 0; i < (int)e_Touch.max; ++i)
            {
                cTouch pTouch = new cTouch();
                pTouch.eTouch = (e_Touch)i;
                pTouch.iFingerID = -1;

                m_lstTouch.Add(pTouch);
            }
        }
    }

    void Start()
    {

    }

    /// <summary>
    /// CInput derives from no component type, so Unity never calls this itself. The owner must call
    /// it once per frame, before reading that frame's clicks or m_bTouch.
    /// </summary>
    public void Update()
    {
        UpdateTouchInput();
    }

    void UpdateTouchInput()
    {
        // Resetting first makes m_bTouch and every bClick report only what happens in this update.
        m_bTouch = false;

        lock (m_lstTouch)
        {
            for (int i = 0; i < m_lstTouch.Count; ++i)
            {
                m_lstTouch[i].bClick = false;
            }
        }
        
        // Each active touch is handled by its phase. For a finger that holds no slot, the
        // per-finger setters below do nothing and the getters return their defaults.
        for (int i = 0; i < Input.touchCount; ++i)
        {
            
            Touch pTouch = Input.GetTouch(i);
            switch (pTouch.phase)
            {
                case TouchPhase.Began:
                    m_bTouch = true;
                    // Stays true unless the move or buttonOption slot claims the touch.
                    bool bTouchStart = true;
                    // j covers only move and buttonOption (0 and 1), and the first match wins.
                    // Example: if move has bInput true and bPrevInput false, the touch binds to
                    // move; if neither slot has that pair, it falls through to screen.
                    for (int j = 0; j < (int)e_Touch.screen; ++j)
                    {
                        if (GetTouchPrevInput((e_Touch)j) == false && GetTouchInput((e_Touch)j) == true)
                        {
                            SetTouchMovingStart((e_Touch)j, true);
                            SetTouchFingerID((e_Touch)j, pTouch.fingerId);
                            // Start, move and previous positions all begin at the touch point, so
                            // the first Moved delta is measured from where the finger landed.
                            SetTouchPrevMovePosition((e_Touch)j, pTouch.position);
                            SetTouchMovePosition((e_Touch)j, pTouch.position);
                            SetTouchStartPosition((e_Touch)j, pTouch.position);
                            SetTouchDeltaPosition((e_Touch)j, Vector2.zero);
                            SetTouchStartTime((e_Touch)j, Time.time);

                            bTouchStart = false;
                            break;
                        }
                    }

                    if (bTouchStart)
                    {
                        // A touch that begins while the screen slot is still bound replaces the
                        // earlier finger ID, so the earlier finger's later phases no longer find a
                        // slot.
                        SetTouchMovingStart(e_Touch.screen, true);
                        SetTouchFingerID(e_Touch.screen, pTouch.fingerId);
                        SetTouchPrevMovePosition(e_Touch.screen, pTouch.position);
                        SetTouchMovePosition(e_Touch.screen, pTouch.position);
                        SetTouchStartPosition(e_Touch.screen, pTouch.position);
                        SetTouchDeltaPosition(e_Touch.screen, Vector2.zero);
                        SetTouchStartTime(e_Touch.screen, Time.time);
                    }

                    break;

                case TouchPhase.Moved:
                    // Order matters: the old move position is copied to prev before the new one is
                    // stored, and the delta is then their difference. Example: move (100,100) and
                    // a new finger position (104,103) give prev (100,100), move (104,103) and
                    // delta (4,3).
                    SetTouchPrevMovePosition(pTouch.fingerId, GetTouchMovePosition(pTouch.fingerId));
                    SetTouchMovePosition(pTouch.fingerId, pTouch.position);
                    SetTouchDeltaPosition(pTouch.fingerId, GetTouchMovePosition(pTouch.fingerId) - GetTouchPrevMovePosition(pTouch.fingerId));

                    // Distance is measured from the start point, not from the last frame, and must
                    // exceed 10. From start (0,0), a move to (6,8) is exactly 10 and does not
                    // count, while (9,8), at about 12.04, does. Nothing here clears the flag if
                    // the finger comes back.
                    if (10.0f < Vector2.Distance(GetTouchStartPosition(pTouch.fingerId), GetTouchMovePosition(pTouch.fingerId)))
                    {
                        SetTouchMoving(pTouch.fingerId, true);
                    }

                    break;

                case TouchPhase.Ended:
                case TouchPhase.Canceled:
                    // use to check button & 3d obj
                    if (GetTouchMoving(pTouch.fingerId) == false)
                    {
                        SetTouchClick(pTouch.fingerId, true);
                    }
                    // These resets follow the click test because that test reads bMoving; clearing
                    // it first would make every ended touch a click.
                    SetTouchMovingStart(pTouch.fingerId, false);
                    SetTouchMoving(pTouch.fingerId, false);
                    SetTouchStartTime(pTouch.fingerId, 0.0f);
                    // fEndTime survives the reset, and GetLastTouchTime reports it for the screen
                    // slot.
                    SetTouchEndTime(pTouch.fingerId, Time.time);
                    SetTouchDeltaPosition(pTouch.fingerId, Vector2.zero);
                    // Clearing the finger ID releases the slot, so it comes last: the calls above
                    // look the slot up by this finger ID.
                    SetTouchFingerID(pTouch.fingerId, -1);

                    break;

                case TouchPhase.Stationary:
                    // A finger that is held still reports zero delta, so DeltaPosition does not
                    // repeat the last movement.
                    SetTouchDeltaPosition(pTouch.fingerId, Vector2.zero);

                    break;
            }
        }
    }

    /// <summary>
    /// Reads the screen slot only; drags bound to move or buttonOption do not show up here.
    /// </summary>
    public Vector2 DeltaPosition()
    {
        return GetTouchDeltaPosition(e_Touch.screen);
    }
    public Vector2 GetStartPosition()
    {
        return GetTouchStartPosition(e_Touch.screen);
    }

    /// <summary>
    /// Time.time at which the last screen touch ended, or 0 if none has ended yet.
    /// </summary>
    public float GetLastTouchTime()
    {
        return GetTouchEndTime(e_Touch.screen);
    }

    /// <summary>
    /// True while a screen touch has dragged beyond the 10-unit threshold and has not yet ended.
    /// </summary>
    public bool IsCanScreen()
    {
        if (GetTouchMoving(e_Touch.screen))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// GetTouch(0) and GetTouch(1) look up finger IDs 0 and 1, not slot indexes; if either finger
    /// holds no slot the call yields null, and there is no zoom.
    /// </summary>
    public bool IsZoomTouch()
    {
        // Requires exactly two touches, so a third finger makes this false even when two of them
        // are dragging.
        if (Input.touchCount == 2)
        {
            // True when both fingers are dragging.
            return (GetTouch(0) != null && GetTouch(1) != null && GetTouch(0).bMoving && GetTouch(1).bMoving);
        }

        return false;
    }

    /// <summary>
    /// True when A, S or joystick button 0 was pressed this frame, or when a touch began in the
    /// last update. Reading it clears nothing, so repeated reads in the same frame agree.
    /// </summary>
    public bool eventTouch
    {
        get
        {
            if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.S) || m_bTouch || Input.GetKeyDown("joystick button 0"))
            {
                return true;
            }

            return false;
        }
        set
        {
            m_bTouch = value;
        }

    }

    /// <summary>
    /// Consumed by the tutorialTouch getter.
    /// </summary>
    public bool bNextTalk;

    /// <summary>
    /// Unlike eventTouch, this ignores touches and reads bNextTalk instead. Any true result clears
    /// bNextTalk, so a second read in the same frame is true only if a key or button press is seen.
    /// </summary>
    public bool tutorialTouch
    {
        get
        {
            if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.S) || bNextTalk || Input.GetKeyDown("joystick button 0"))
            {
                bNextTalk = false;
                return true;
            }

            return false;
        }
        set
        {
            m_bTouch = value;
        }

    }
    /// <summary>
    /// Same test as eventTouch.
    /// </summary>
    public bool Touch
    {
        get
        {
            if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.S) || m_bTouch || Input.GetKeyDown("joystick button 0"))
            {
                return true;
            }

            return false;
        }
        set
        {
            m_bTouch = value;
        }
    }

    #region Touch 확인 함수
    /// <summary>
    /// Linear search by finger ID that returns null when no slot holds the finger. An int argument
    /// always reaches this overload, so a slot index passed here is treated as a finger ID; cast to
    /// e_Touch to address a slot by role.
    /// </summary>
    public cTouch GetTouch(int iFingerID)
    {
        lock (m_lstTouch)
        {
            for (int i = 0; i < m_lstTouch.Count; ++i)
            {
                if (m_lstTouch[i].iFingerID == iFingerID)
                {
                    return m_lstTouch[i];
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Always finds move, buttonOption and screen, since the constructor creates all three. max, or
    /// any other value, returns null.
    /// </summary>
    public cTouch GetTouch(e_Touch eTouch)
    {
        lock (m_lstTouch)
        {
            for (int i = 0; i < m_lstTouch.Count; ++i)
            {
                if (m_lstTouch[i].eTouch == eTouch)
                {
                    return m_lstTouch[i];
                }
            }
        }

        return null;
    }
    #endregion

    #region Finger
    /// <summary>
    /// Every field accessor from here on follows one pattern: find the slot, read or write one
    /// field under the slot's lock, and do nothing or return a default (false, Vector2.zero, 0 or
    /// -1) when the lookup returns null.
    /// </summary>
    public void SetTouchFingerID(int iFinger, int iFingerID)
    {
        m_pTouch = GetTouch(iFinger);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                m_pTouch.iFingerID = iFingerID;
            }
        }
    }
    /// <summary>
    /// A non-negative ID on a role slot is what lets the Moved and Ended phases find that slot; -1
    /// frees it.
    /// </summary>
    public void SetTouchFingerID(e_Touch eTouch, int iFingerID)
    {
        m_pTouch = GetTouch(eTouch);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                m_pTouch.iFingerID = iFingerID;
            }
        }
    }

    /// <summary>
    /// Given a finger ID, this returns the same ID when a slot holds it and -1 otherwise.
    /// </summary>
    public int GetTouchFingerID(int iFinger)
    {
        m_pTouch = GetTouch(iFinger);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                return m_pTouch.iFingerID;
            }
        }
        return -1;
    }
    /// <summary>
    /// Returns -1 when the role is not bound to any finger.
    /// </summary>
    public int GetTouchFingerID(e_Touch eTouch)
    {
        m_pTouch = GetTouch(eTouch);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                return m_pTouch.iFingerID;
            }
        }
        return -1;
    }
    #endregion

    #region Move Start
    /// <summary>
    /// bMovingStart is true from Began until Ended, whatever the drag distance.
    /// </summary>
    public void SetTouchMovingStart(int iFinger, bool bMovingStart)
    {
        m_pTouch = GetTouch(iFinger);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                m_pTouch.bMovingStart = bMovingStart;
            }
        }
    }
    public void SetTouchMovingStart(e_Touch eTouch, bool bMovingStart)
    {
        m_pTouch = GetTouch(eTouch);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                m_pTouch.bMovingStart = bMovingStart;
            }
        }
    }

    public bool GetTouchMovingStart(int iFinger)
    {
        m_pTouch = GetTouch(iFinger);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                return m_pTouch.bMovingStart;
            }
        }

        return false;
    }
    public bool GetTouchMovingStart(e_Touch eTouch)
    {
        m_pTouch = GetTouch(eTouch);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                return m_pTouch.bMovingStart;
            }
        }

        return false;
    }
    #endregion

    #region Moving
    /// <summary>
    /// UpdateTouchInput writes this when the drag threshold is crossed and again at Ended. Setting
    /// it from outside changes whether the next end counts as a click.
    /// </summary>
    public void SetTouchMoving(int iFinger, bool bMoving)
    {
        m_pTouch = GetTouch(iFinger);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                m_pTouch.bMoving = bMoving;
            }
        }
    }
    public void SetTouchMoving(e_Touch eTouch, bool bMoving)
    {
        m_pTouch = GetTouch(eTouch);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                m_pTouch.bMoving = bMoving;
            }
        }
    }

    public bool GetTouchMoving(int iFinger)
    {
        m_pTouch = GetTouch(iFinger);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                return m_pTouch.bMoving;
            }
        }

        return false;
    }
    public bool GetTouchMoving(e_Touch eTouch)
    {
        m_pTouch = GetTouch(eTouch);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                return m_pTouch.bMoving;
            }
        }

        return false;
    }
    #endregion

    #region Start Position
    /// <summary>
    /// Written once at Began; the 10-unit drag test in the Moved phase compares against this.
    /// </summary>
    public void SetTouchStartPosition(int iFinger, Vector2 v2StartPosition)
    {
        m_pTouch = GetTouch(iFinger);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                m_pTouch.v2StartPosition = v2StartPosition;
            }
        }
    }
    public void SetTouchStartPosition(e_Touch eTouch, Vector2 v2StartPosition)
    {
        m_pTouch = GetTouch(eTouch);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                m_pTouch.v2StartPosition = v2StartPosition;
            }
        }
    }

    /// <summary>
    /// Returns Vector2.zero for an unknown finger, which is also a valid screen position, so the
    /// result cannot signal a missing touch.
    /// </summary>
    public Vector2 GetTouchStartPosition(int iFinger)
    {
        m_pTouch = GetTouch(iFinger);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                return m_pTouch.v2StartPosition;
            }
        }
        return Vector2.zero;
    }
    public Vector2 GetTouchStartPosition(e_Touch eTouch)
    {
        m_pTouch = GetTouch(eTouch);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                return m_pTouch.v2StartPosition;
            }
        }
        return Vector2.zero;
    }
    #endregion

    #region Move Position
    /// <summary>
    /// Latest reported position. It equals the start point at Began and is not cleared at Ended, so
    /// it keeps the release position.
    /// </summary>
    public void SetTouchMovePosition(int iFinger, Vector2 v2MovePosition)
    {
        m_pTouch = GetTouch(iFinger);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                m_pTouch.v2MovePosition = v2MovePosition;
            }
        }
    }
    public void SetTouchMovePosition(e_Touch eTouch, Vector2 v2MovePosition)
    {
        m_pTouch = GetTouch(eTouch);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                m_pTouch.v2MovePosition = v2MovePosition;
            }
        }
    }

    public Vector2 GetTouchMovePosition(int iFinger)
    {
        m_pTouch = GetTouch(iFinger);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                return m_pTouch.v2MovePosition;
            }
        }
        return Vector2.zero;
    }
    public Vector2 GetTouchMovePosition(e_Touch eTouch)
    {
        m_pTouch = GetTouch(eTouch);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                return m_pTouch.v2MovePosition;
            }
        }
        return Vector2.zero;
    }
    #endregion

    #region Prev Move Position
    /// <summary>
    /// Copied from v2MovePosition just before each Moved update.
    /// </summary>
    public void SetTouchPrevMovePosition(int iFinger, Vector2 v2PrevMovePosition)
    {
        m_pTouch = GetTouch(iFinger);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                m_pTouch.v2PrevMovePosition = v2PrevMovePosition;
            }
        }
    }
    public void SetTouchPrevMovePosition(e_Touch eTouch, Vector2 v2PrevMovePosition)
    {
        m_pTouch = GetTouch(eTouch);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                m_pTouch.v2PrevMovePosition = v2PrevMovePosition;
            }
        }
    }

    public Vector2 GetTouchPrevMovePosition(int iFinger)
    {
        m_pTouch = GetTouch(iFinger);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                return m_pTouch.v2PrevMovePosition;
            }
        }
        return Vector2.zero;
    }
    public Vector2 GetTouchPrevMovePosition(e_Touch eTouch)
    {
        m_pTouch = GetTouch(eTouch);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                return m_pTouch.v2PrevMovePosition;
            }
        }
        return Vector2.zero;
    }
    #endregion

    #region Delta Position
    /// <summary>
    /// Zero at Began, Stationary and Ended. Otherwise it holds the last Moved difference until the
    /// finger's next phase.
    /// </summary>
    public void SetTouchDeltaPosition(int iFinger, Vector2 v2DeltaPosition)
    {
        m_pTouch = GetTouch(iFinger);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                m_pTouch.v2DeltaPosition = v2DeltaPosition;
            }
        }
    }
    public void SetTouchDeltaPosition(e_Touch eTouch, Vector2 v2DeltaPosition)
    {
        m_pTouch = GetTouch(eTouch);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                m_pTouch.v2DeltaPosition = v2DeltaPosition;
            }
        }
    }

    public Vector2 GetTouchDeltaPosition(int iFinger)
    {
        m_pTouch = GetTouch(iFinger);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                return m_pTouch.v2DeltaPosition;
            }
        }
        return Vector2.zero;
    }
    public Vector2 GetTouchDeltaPosition(e_Touch eTouch)
    {
        m_pTouch = GetTouch(eTouch);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                return m_pTouch.v2DeltaPosition;
            }
        }
        return Vector2.zero;
    }
    #endregion

    #region Start Time
    /// <summary>
    /// Set to Time.time at Began and back to 0 at Ended, so 0 also covers a slot that has never
    /// been used.
    /// </summary>
    public void SetTouchStartTime(int iFinger, float fStartTime)
    {
        m_pTouch = GetTouch(iFinger);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                m_pTouch.fStartTime = fStartTime;
            }
        }
    }
    public void SetTouchStartTime(e_Touch eTouch, float fStartTime)
    {
        m_pTouch = GetTouch(eTouch);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                m_pTouch.fStartTime = fStartTime;
            }
        }
    }

    public float GetTouchStartTime(int iFinger)
    {
        m_pTouch = GetTouch(iFinger);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                return m_pTouch.fStartTime;
            }
        }
        return 0.0f;
    }
    public float GetTouchStartTime(e_Touch eTouch)
    {
        m_pTouch = GetTouch(eTouch);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                return m_pTouch.fStartTime;
            }
        }
        return 0.0f;
    }
    #endregion

    #region End Time
    /// <summary>
    /// Written only at Ended, with the release time of whichever finger was last bound to the slot.
    /// </summary>
    public void SetTouchEndTime(int iFinger, float fEndTime)
    {
        m_pTouch = GetTouch(iFinger);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                m_pTouch.fEndTime = fEndTime;
            }
        }
    }
    public void SetTouchEndTime(e_Touch eTouch, float fEndTime)
    {
        m_pTouch = GetTouch(eTouch);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                m_pTouch.fEndTime = fEndTime;
            }
        }
    }

    public float GetTouchEndTime(int iFinger)
    {
        m_pTouch = GetTouch(iFinger);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                return m_pTouch.fEndTime;
            }
        }
        return 0.0f;
    }
    public float GetTouchEndTime(e_Touch eTouch)
    {
        m_pTouch = GetTouch(eTouch);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                return m_pTouch.fEndTime;
            }
        }
        return 0.0f;
    }
    #endregion

    #region Prev Input
    /// <summary>
    /// Nothing in this class copies bInput into bPrevInput, so the caller owns both flags and their
    /// per-frame update. The Began routing sees only their current values.
    /// </summary>
    public void SetTouchPrevInput(int iFinger, bool bPrevInput)
    {
        m_pTouch = GetTouch(iFinger);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                m_pTouch.bPrevInput = bPrevInput;
            }
        }
    }
    public void SetTouchPrevInput(e_Touch eTouch, bool bPrevInput)
    {
        m_pTouch = GetTouch(eTouch);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                m_pTouch.bPrevInput = bPrevInput;
            }
        }
    }

    public bool GetTouchPrevInput(int iFinger)
    {
        m_pTouch = GetTouch(iFinger);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                return m_pTouch.bPrevInput;
            }
        }

        return false;
    }
    public bool GetTouchPrevInput(e_Touch eTouch)
    {
        m_pTouch = GetTouch(eTouch);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                return m_pTouch.bPrevInput;
            }
        }

        return false;
    }
    #endregion

    #region Input
    /// <summary>
    /// Looks up by finger ID, so it reaches a role slot only while a finger is bound to that slot.
    /// </summary>
    public void SetTouchInput(int iFingerh, bool bInput)
    {
        m_pTouch = GetTouch(iFingerh);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                m_pTouch.bInput = bInput;
            }
        }
    }
    public void SetTouchInput(e_Touch eTouch, bool bInput)
    {
        m_pTouch = GetTouch(eTouch);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                m_pTouch.bInput = bInput;
            }
        }
    }

    public bool GetTouchInput(int iFinger)
    {
        m_pTouch = GetTouch(iFinger);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                return m_pTouch.bInput;
            }
        }

        return false;
    }
    public bool GetTouchInput(e_Touch eTouch)
    {
        m_pTouch = GetTouch(eTouch);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                return m_pTouch.bInput;
            }
        }

        return false;
    }
    #endregion

    #region click
    /// <summary>
    /// A click set here lasts until the next UpdateTouchInput, which first clears every slot's
    /// bClick.
    /// </summary>
    public void SetTouchClick(int iFinger, bool bClick)
    {
        m_pTouch = GetTouch(iFinger);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                m_pTouch.bClick = bClick;
            }
        }
    }
    public void SetTouchClick(e_Touch eTouch, bool bClick)
    {
        m_pTouch = GetTouch(eTouch);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                m_pTouch.bClick = bClick;
            }
        }
    }

    /// <summary>
    /// After Ended the finger ID is cleared in the same update that sets the click, so looking the
    /// click up by finger ID finds nothing; read clicks through the e_Touch overload.
    /// </summary>
    public bool GetTouchClick(int iFinger)
    {
        m_pTouch = GetTouch(iFinger);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                return m_pTouch.bClick;
            }
        }

        return false;
    }
    public bool GetTouchClick(e_Touch eTouch)
    {
        m_pTouch = GetTouch(eTouch);
        if (m_pTouch != null)
        {
            lock (m_pTouch)
            {
                return m_pTouch.bClick;
            }
        }
        return false;
    }

    #endregion
}
