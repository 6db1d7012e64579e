/*
 * Picks a random count between MinObjNum and MaxObjNum, and for each count samples random points
 * across a collider's bounding box, casting rays straight down to find a spot on the collider.
 * Awake stores the component in a static field so other scripts can reach ClickButton through
 * Instance.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class GameInputManager : MonoBehaviour
{

    private static GameInputManager instance; // 인스턴스

    public int MaxObjNum;
    public int MinObjNum;
    public int GroupNum;

    public static GameInputManager Instance { get => instance; }

    private void Awake()
    {
        instance = this; // 자기 할당
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
        }
    }

    public void ClickButton(Collider col, string objName)
    {
        Vector3 v;
        Vector3 colMin = Vector3.zero;
        Vector3 colMax = Vector3.zero;
        Vector3 colCenter = Vector3.zero;
        int cnt = 0;
        // The integer Range excludes its upper bound, so the +1 makes MaxObjNum reachable; Min 2
        // and Max 5 yield 2 to 5.
        int maxSearchNum = UnityEngine.Random.Range(MinObjNum, MaxObjNum + 1);

        // 콜라이더의 바운딩 박스 최솟점
        colMin = col.bounds.min;
        // 콜라이더의 바운딩 박스 최댓점
        colMax = col.bounds.max;
        // 콜라이더의 중앙값
        colCenter = col.bounds.center;

        Ray ray = new Ray();
        RaycastHit hit;
        // 반복 검색
        for (int i = 0; i < maxSearchNum; i++)
        {
            while (true)
            {
                // 위에서 아래로 레이를 쏴서 물체를 감지
                v.x = UnityEngine.Random.Range(colMin.x, colMax.x);
                // Starting at the box's top lets the downward ray cross the collider.
                v.y = colMax.y;
                v.z = UnityEngine.Random.Range(colMin.z, colMax.z);
                ray.origin = v;
                ray.direction = Vector3.down;
                if (!col.Equals(null))
                {
                    if (col.Raycast(ray, out hit, 10f))
                    {
                        // A hit ends retrying and moves the point's height to the box center.
                        v.y = colCenter.y;
                        break;
                    }
                    cnt++;
                    if (cnt >= 10)
                    {
                        break;
                    }
                }
            }
            // Resetting gives every sample its own ten attempts.
            cnt = 0;
            if (col.gameObject.tag.Equals("Trees"))
            {
            }
        }
    }
}
