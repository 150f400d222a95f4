/*
 * Carousel menu that shows one episode panel at a time, chosen by Index. Next and Previous wrap
 * around the array; they slide the old panel off to one side by moveOffset and bring the new one
 * in from the other side to the centre. OnEnable parks all panels off to the right with effects
 * off and centres the current one; OnDisable scales them to zero. Focus changes toggle
 * ObjectsOnUnFocus and stop particle effects.
 */
using UnityEngine;

public class EpisodeSelectionController : IMenuController
{
    /// <summary>
    /// Local X distance used to park panels off-centre; its sign gives the side.
    /// </summary>
    public float moveOffset ;
    public Transform[] ObjectsOnUnFocus;
    /// <summary>
    /// Never reset in this class, so the menu reopens on the last episode viewed; it starts at 0.
    /// </summary>
    int Index;
    public EpisodeSubController[] episodes;


    #region MonoBehaUour Events
    void OnEnable()
    {

        // The guard keeps episodes[Index] from failing on an empty array.
        if (episodes.Length > 0)
        {
            for (int i = 0; i < episodes.Length; i++)
            {
                episodes[i].transform.localPosition = new Vector3(moveOffset, 0, 0);
                episodes[i].DisableEffect();
            }
            episodes[Index].transform.localPosition = Vector3.zero;
            episodes[Index].ActivateAtPostion(Vector3.zero);
        }
    }

    void OnDisable()
    {   DisableAllParticleEffects();
        this.episodes[Index].transform.localScale = Vector3.zero;
        for (int i = 0; i < episodes.Length; i++)
        {
            episodes[i].transform.localPosition = new Vector3(moveOffset,0,0);
            episodes[i].transform.localScale = Vector3.zero;
            episodes[i].DisableEffect();
        }
        episodes[Index].DeactivateAtPosition(Vector3.zero);

    }
    #endregion MonoBehaUour Events

    public void SettingClicked()
    {
        DisableAllParticleEffects();
    }
    /// <summary>
    /// Regaining focus restarts the current panel's activation and shows ObjectsOnUnFocus; losing
    /// focus stops effects and hides them.
    /// </summary>
    public override void IsFocus(bool focus)
    {
        if (focus)
        {
            episodes[Index].ActivateAtPostion(Vector3.zero);
            foreach (Transform t in ObjectsOnUnFocus)
            {
                t.gameObject.SetActive(true);
            }
        }
        else
        {
            DisableAllParticleEffects();
            foreach (Transform t in ObjectsOnUnFocus)
            {
                t.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// CancelInvoke stops each panel's pending Invoke calls first, so a delayed call cannot turn an
    /// effect back on.
    /// </summary>
    private void DisableAllParticleEffects()
    {
        foreach(EpisodeSubController controller in episodes)
        {
            controller.CancelInvoke();
            controller.DisableEffect();
        }
    }

    private void EnableAllParticleEffects()
    {
            episodes[Index].EnableEffect();

    }

    #region PublicMethods
    /// <summary>
    /// For example, with 3 episodes and Index 2, Index becomes (2+1)%3 = 0. The old panel leaves to
    /// the left and the new one starts at +moveOffset before moving to the centre.
    /// </summary>
    public void Next()
    {
        if (episodes.Length > 0)
        {
            int oldInd = Index;
            Index++;
            Index = Index % episodes.Length;
            episodes[oldInd].DeactivateAtPosition(new Vector3(-moveOffset, 0, 0));
            episodes[Index].transform.localPosition = new Vector3(moveOffset, 0, 0);
            episodes[Index].ActivateAtPostion(Vector3.zero);
        }
    }

    /// <summary>
    /// Mirrors Next: Index 0 wraps to Length-1, the old panel leaves to the right and the new one
    /// comes from the left.
    /// </summary>
    public void Previous()
    {
        if (episodes.Length > 0)
        {
            int oldInd = Index;
            Index--;
            if (Index < 0)
            {
                Index = episodes.Length - 1;
            }
            episodes[oldInd].DeactivateAtPosition(new Vector3(moveOffset, 0, 0));
            episodes[Index].transform.localPosition = new Vector3(-moveOffset, 0, 0);
            episodes[Index].ActivateAtPostion(Vector3.zero);
        }
    }

    /// <summary>
    /// Stores the value passed by the caller, not Index.
    /// </summary>
    public void SelectedEpisode(int val)
    {
        DataCentre.currentEpisode = val;
    }
    #endregion PublicMethods

}
