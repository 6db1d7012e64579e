public enum eUpdateState
{
    /// <summary>
    /// eNone is 0, so a default eUpdateState means no comparison has run yet.
    /// </summary>
    eNone,      //!< 업데이트 비교전
    eReady,     //!< 업데이트 체크완료
    eConfirm,   //!< 업데이트 강제 여부 UI o
    eCount      //!< 업데이트 완무 UI 카운트 
}
