/*
 * Declares a component with no members, marked to run in edit mode as well.
 */
using UnityEngine;

namespace com.norriria.gameworks
{
    [ExecuteInEditMode()]
    public class LocalPositionPrinter : MonoBehaviour
    {
    }
}
