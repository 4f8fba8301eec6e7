/*
 * Flies the player forward every frame at FlySpeed through a CharacterController, with horizontal
 * input turning the yaw and both axes adding visual pitch and roll. FlySpeed is recomputed each
 * frame from DefaultSpeed and the carry flags that PICKUP and DROP set, which is why PowerUp
 * scales DefaultSpeed rather than FlySpeed. Head-on controller hits push the player back,
 * throttled by collisionTimer.
 */
using UnityEngine;

public class MOVE : MonoBehaviour
{
    public float DefaultSpeed = 14;
    public float YawAmount = 120;
    public float CollisionDelay = 0.5f;
    public float FlySpeed;
    public bool isCarryingObject;
    public bool neseliz1;
    public bool neseliz2;

    private float Yaw;
    private CharacterController characterController;
    private float collisionTimer;

    void Start()
    {
        characterController = GetComponent<CharacterController>();
        collisionTimer = 0;
        FlySpeed = DefaultSpeed;
    }

    void Update()
    {
        float leftRight = Input.GetAxis("Horizontal");
        float upDown = Input.GetAxis("Vertical");

        Yaw += leftRight * YawAmount * Time.deltaTime;

        // Tilt scales with input strength: full up input gives 20 degrees of pitch and half input
        // gives 10, while roll reaches 30 degrees opposite the turn direction.
        float pitch = Mathf.Lerp(0, 20, Mathf.Abs(upDown)) * Mathf.Sign(upDown);
        float roll = Mathf.Lerp(0, 30, Mathf.Abs(leftRight)) * -Mathf.Sign(leftRight);
        transform.localRotation = Quaternion.Euler(Vector3.up * Yaw + Vector3.right * pitch + Vector3.forward * roll);


        // Only the first true flag applies, giving 80%, 70% or 60% of DefaultSpeed; with the
        // default of 14 these are 11.2, 9.8 and 8.4.
        if (isCarryingObject)
         {
            FlySpeed = DefaultSpeed*0.8f;
         }else if(neseliz1==true){
             FlySpeed = DefaultSpeed*0.7f;
         }else if(neseliz2==true){
            FlySpeed = DefaultSpeed*0.6f;
         }else
         {
            FlySpeed = DefaultSpeed;
         }

        characterController.Move(transform.forward * FlySpeed * Time.deltaTime);
    }

    private void OnControllerColliderHit(ControllerColliderHit hit)
    {
        // Only surfaces met head-on, facing against forward, trigger the push back.
        if (Vector3.Dot(hit.normal, transform.forward) < 0f)
        {
            // Pushes back once, then counts the delay down only on later frames that are still
            // hitting, so the next push is gated by contact time rather than elapsed time.
            if (collisionTimer <= 0f)
            {
                characterController.Move(-transform.forward * FlySpeed * Time.deltaTime);
                collisionTimer = CollisionDelay;
            }
            else
            {
                collisionTimer -= Time.deltaTime;
            }
        }
    }
}
