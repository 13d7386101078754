/*
 * Holds a folder path chosen in the Inspector and a prefix string; no behaviour is defined here.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using DG.Tweening;

public class SetBG : MonoBehaviour
{
    [LabelText("图片所在文件夹"), FolderPath]
    public string foldPath;

    public string prefix;
}
