/// <summary>
/// One line of the patch file list: a bundle file name and its size. check is true once the file
/// in the data folder is found to match.
/// </summary>
[System.Serializable]
public class FileEntry {
	public string name;
	public int size;
	public bool check;
}
