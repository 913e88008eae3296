using UnityEngine;

public class control : MonoBehaviour
{
    public Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = this.gameObject.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Alpha1))
        {
            anim.SetTrigger("open");
        }

        if(Input.GetKeyDown(KeyCode.Alpha2))
        {
            anim.SetTrigger("close");
        }
    }
}
