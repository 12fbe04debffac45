/*
 * Loads a prefab from Resources under a fixed folder, instantiates a copy and returns either a
 * component of the requested type or the copy itself. When no custom path is given, the public
 * overloads use the type's name as the subfolder.
 */
using UnityEngine;
using System.IO;

public static class RecipeAssetsLoader
{
	const string PREFABS_PATH = "Prefabs/GameScene/";

	public static T LoadAssetItem<T>(string itemName, string customPath = "") where T : class
	{
		if (string.IsNullOrEmpty (customPath)) {
			return LoadAsset<T>(itemName, typeof(T).Name);
		}

		return LoadAsset<T> (itemName, customPath);
	}

	public static object LoadAssetItem(System.Type type, string itemName, string customPath = "")
	{
		if (string.IsNullOrEmpty (customPath)) {
			return LoadAsset (type, itemName, type.Name);
		}

		return LoadAsset (type, itemName, customPath);
	}

	static object LoadAsset(System.Type type, string assetName, string assetPath)
	{
		if (string.IsNullOrEmpty (assetName)) {
			return null;
		}

		// For item "Oven" and type Stove, this gives the path Prefabs/GameScene/Stove/Oven.
		string path = Path.Combine(Path.Combine(PREFABS_PATH, assetPath), assetName);
		GameObject copy = null;

		Object resource = Resources.Load (path);
		if (resource != null) {
			copy = Object.Instantiate(resource) as GameObject;
		}

		// This is also reached when the loaded resource is not a GameObject.
		if (copy == null) {
			Debug.LogError("Resource doesn't exist in this path " + path);
			return null;
		}

		// A null type returns the instantiated GameObject itself.
		return (type != null) ? (object)copy.GetComponent(type) : copy;
	}

	static T LoadAsset<T>(string assetName, string assetPath) where T : class
	{
		return (T)LoadAsset (typeof(T), assetName, assetPath);
	}

}
