/*
 * Writes each profile's name into the caption at the same index.
 */
using UnityEngine;

public class MenuLoader : MonoBehaviour
{
    public TextMesh[] profileCaptions;

    public virtual void Start ()
    {
        for(int i=0;i<profileCaptions.Length;++i)
        {
            profileCaptions[i].text = CatProfiles.profiles[i].name;
        }
    }
}
