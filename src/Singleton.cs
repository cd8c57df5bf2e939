using UnityEngine;

/// <summary>
/// Lookup runs only while nothing is cached; FindObjectOfType skips inactive objects and can still
/// return null.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T instance;

    //싱글톤 인스턴스
    public static T Instance
    {
        get
        {
            //만약 인스턴스가 없다면
            if (instance == null)
            {
                //씬 내부에서 해당 컴포넌트를 가진 오브젝트를 찾아본다.
                instance = (T)FindObjectOfType(typeof(T));
                //만약 씬 내부에 해당 컴포넌트를 가진 오브젝트도 없다면
                if (instance == null)
                {
                }
            }
            return instance;
        }
    }
}
