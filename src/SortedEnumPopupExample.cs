using UnityEngine;

public class SortedEnumPopupExample : MonoBehaviour
{
    [SortedEnumPopup]
    public TestEnum testEnum;

    /// <summary>
    /// Declared order z, f, t, x differs from alphabetical, so any sorting shows.
    /// </summary>
    public enum TestEnum
    {
        z_TestEnumOption1,
        f_TestEnumOption2,
        t_TestEnumOption3,
        x_TestEnumOption4
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
