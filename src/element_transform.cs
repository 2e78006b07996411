/*
 * Declares an empty MonoBehaviour that holds no data or behaviour.
 */
using UnityEngine;

public class element_transform : MonoBehaviour
{

}
