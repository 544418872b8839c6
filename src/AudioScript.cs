using UnityEngine;

//carcollide only declares a field of it
public class AudioScript : MonoBehaviour
{
}
