/*
 * Context-menu tools that rename the host object: append or substitute text, copy the mesh name,
 * or strip a trailing copy number.
 */
using UnityEngine;

public class MultipleRename : MonoBehaviour {
    public string targetName;

    public string oldName = "*";

    public bool addTailMark;

    [ContextMenu("RenameGameObject")]
    public void RenameGameObject() {
        // Appending skips names that already end with targetName, so repeated use adds it only
        // once.
        if (addTailMark) {
            if (!gameObject.name.EndsWith(targetName)) {
                gameObject.name = gameObject.name + targetName;
            }
        }
        else {
            // A '*' anywhere in oldName means the whole name is replaced.
            if (oldName.Contains("*")) {
                gameObject.name = targetName;
            }
            else {
                gameObject.name = gameObject.name.Replace(oldName, targetName);
            }
        }
    }

    [ContextMenu("RenameWithMeshName")]
    public void RenameWithMeshName() {
        MeshFilter meshFilter = this.GetComponent<MeshFilter>();
        if (meshFilter != null) {
            Mesh tempMesh = meshFilter.sharedMesh;
            // In play mode the name is read from meshFilter.mesh rather than sharedMesh.
            if (Application.isPlaying) {
                tempMesh = meshFilter.mesh;
            }
            if (tempMesh != null) {
                gameObject.name = tempMesh.name;
            }
        }
    }

    [ContextMenu("RenameWithTrimDuplicationTrail")]
    public void RenameWithTrimDuplicationTrail() {
        string tmpName = this.gameObject.name;

        int lastCircularBracket = tmpName.LastIndexOf(")");
        int matchFirstCircularBracket = -1;

        if (lastCircularBracket != -1) {
            matchFirstCircularBracket = tmpName.Substring(0, lastCircularBracket).LastIndexOf("(");
        }

        //末尾带有括号且被括号包围的是纯数字
        if (lastCircularBracket != -1 && matchFirstCircularBracket != -1) {
            // E.g. 'Cube (3)' becomes 'Cube ', then 'Cube' after TrimEnd. Everything from that '('
            // on is dropped, so 'Cube (3) copy' also becomes 'Cube'.
            if (CheckDuplicationIntegerNumber(tmpName.Substring(matchFirstCircularBracket + 1,
              lastCircularBracket - matchFirstCircularBracket - 1))) {
                tmpName = tmpName.Substring(0, matchFirstCircularBracket);
            }
        }

        //末尾带有括号但前方不是括号包围
        else if (lastCircularBracket != -1 && CheckDuplicationIntegerNumber(
                   tmpName.Substring(lastCircularBracket + 1))) {
            tmpName = tmpName.Substring(0, lastCircularBracket);
        }

        // TrimEnd runs in every case, so a name that keeps its brackets still loses trailing
        // spaces.
        gameObject.name = tmpName.TrimEnd();
    }

    /// <summary>
    /// int.TryParse also accepts a sign and surrounding whitespace, so '(-2)' or '( 2 )' count as
    /// numbers.
    /// </summary>
    private static bool CheckDuplicationIntegerNumber(string str) {
        int result = 0;

        return int.TryParse(str, out result);
    }
}
