using UnityEngine;

public class ATPlayerController : MonoBehaviour
{
    [SerializeField] Transform cameraHolder;

    float verticalLookRotation;

    // Start is called before the first frame update
    void Start()
    {
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(Vector3.up * Input.GetAxisRaw("Mouse X"));
        
        verticalLookRotation -= Input.GetAxisRaw("Mouse Y"); 
        verticalLookRotation = Mathf.Clamp(verticalLookRotation, -90f, 90f);
        cameraHolder.localEulerAngles = Vector3.right * verticalLookRotation;
    }
}
