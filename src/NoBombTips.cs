/*
 * Panel type derived from BasePanel with no members of its own.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;



public class NoBombTips : BasePanel
    {
}
