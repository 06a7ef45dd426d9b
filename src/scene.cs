/*
 * Finds, creates, copies and destroys scene GameObjects by name or slash path, and switches
 * scenes. The lookups use GameObject.Find, so they see only active objects. CreateOrKeep builds
 * any missing part of a path. Go fades out the background track through BGM.Play(null), stores the
 * target in LoadingPage.GoSceneTarget, and starts the transition through TopSystem, so a scene
 * change depends on that page finishing the load.
 */
using UnityEngine;

public class scene
{
    #region 放在scene名稱上的東西

    #region 直接成Serch系列

    /// <summary>
    /// 有就找，沒有就創並傳回。用Path的方式搜尋來源，傳回最後一個物件。
    /// 所謂保證Keep到，寫了一堆重複東西但是用起來就是很方便嘛--由來
    /// </summary>
    public static GameObject Keep(string Name)
    {
        // GameObject.Find accepts a slash path through the hierarchy. When the path is not found,
        // CreateOrKeep builds whatever part is missing.
        GameObject go = GetOrNull(Name);
        if (!go)
        {
            go = CreateOrKeep(Name);
        }
        return go;
    }

    /// <summary>
    /// 尋找場景上任何GameObject
    /// </summary>
    public static GameObject GetOrNull(string Name)
    {
        return GameObject.Find(Name);
    }

    /// <summary>
    /// 尋找場景上任何GameObject，找不到會回傳null
    /// </summary>
    public static GameObject Get(string Name)
    {
        GameObject go = GetOrNull(Name);
        if (go)
        {
            return go;
        }
        // Logs the missing name before returning null, so callers must check the result.
        Debug.Log("找不到[" + Name + "]，所以傳回null。");
        return null;
    }

    /// <summary>
    /// 尋找場景上「所有GameObject」
    /// </summary>
    public static GameObject[] GetAll()
    {
        // Unlike the Find-based methods, this also returns inactive objects and loaded objects
        // that are not placed in a scene.
        return Resources.FindObjectsOfTypeAll<GameObject>();
    }


    /// <summary>
    /// 檢驗是否live存在
    /// </summary>
    public static bool Contains(string Name)
    {
        // An inactive object counts as absent here, because Find skips it.
        return (GetOrNull(Name) != null);
    }
    //----------------------------

    #endregion

    #region 創建系列
    /// <summary>
    /// 創造出一個帶path名字的東西，第一個斜線帶出外層元件，以此類推。
    /// 如已在則不創造。
    /// </summary>
    public static GameObject CreateOrKeep(string Name)
    {
        // For "system/synchronouser", this finds or makes "system", then finds or adds a child
        // named "synchronouser" under it.
        string[] data = Name.Split('/');
        GameObject picGO = null;

        if (data.Length > 0)
        {
            string searchName = data[0];
            // The first segment is searched anywhere through Find, not only among root objects.
            // Only when nothing is found is a new root object made.
            picGO = GetOrNull(searchName);
            if (picGO == null)
            {
                picGO = Create();
                picGO.name = searchName;
            }

            for (int i = 1; i < data.Length; i++)
            {
                searchName = data[i];
                // Later segments look only at direct children of the previous object.
                Transform son = picGO.transform.FindChild(searchName);
                if (son == null)
                {
                    picGO = AddUnder(picGO);
                    picGO.name = searchName;
                }
                else
                {
                    picGO = son.gameObject;
                }
            }
        }
        return picGO;
    }

    /// <summary>
    /// 直接創造一個場景上沒有名字，沒有父母的場景物件
    /// </summary>
    public static GameObject Create()
    {
        return new GameObject();
    }
    /// <summary>
    /// 使用這個名字創出唯一一個場景物件
    /// </summary>
    public static GameObject Create(string Name)
    {
        return new GameObject(Name);
    }
    #endregion

    #region 複製系列

    /// <summary>
    /// 放一個東西進scene。
    /// 放入本身不帶名稱，也不帶父母
    /// </summary>
    public static GameObject Add(GameObject Mother)
    {
        // Instantiate copies Mother with its components and children. The copy sits at the scene
        // root.
        return Object.Instantiate(Mother) as GameObject;
    }

    /// <summary>
    /// 在Parent底下創造一個新的空物件
    /// </summary>
    public static GameObject AddUnder(GameObject Parent)
    {
        GameObject newGO = Create();
        newGO.transform.parent = Parent.transform;

        return newGO;
    }

    /// <summary>
    /// 放一個Mother進scene下屬於Parent的場景，如果Parent找不到則放置場景下
    /// </summary>
    public static GameObject AddUnder(GameObject Mother, string Parent)
    {
        GameObject newGO = Add(Mother);
        // Get logs when Parent is missing. The copy then stays at the root.
        GameObject parentGO = Get(Parent);
        if (parentGO)
        {
            newGO.transform.parent = parentGO.transform;
        }

        return newGO;
    }


    /// <summary>
    /// 放一個Mother進scene下屬於Parent的場景
    /// </summary>
    public static GameObject AddUnder(GameObject Mother, GameObject Parent)
    {
        GameObject newGO = Add(Mother);
        newGO.transform.parent = Parent.transform;

        return newGO;
    }
    //---------------

    #endregion




    #endregion

    #region 刪除系列
    /// <summary>
    /// 刪除使用這個名字的物件。
    /// </summary>
    public static void Remove(string Name)
    {
        Object.Destroy(Get(Name));
    }
    /// <summary>
    /// 刪除這個物件
    /// </summary>
    public static void Remove(GameObject Obj)
    {
        Object.Destroy(Obj);
    }
    /// <summary>
    /// 刪除所有名稱是Name的物件。
    /// </summary>
    public static void RemoveAllSameName(string Name)
    {
        GameObject go;
        while ((go = Get(Name)))
        {
            // Destroy only takes effect at the end of the frame. Deactivating first stops Find
            // from returning the same object again, which would otherwise loop forever.
            go.SetActive(false);
            Remove(go);
        }
    }

    /// <summary>
    /// 刪除所有Namez的物件。
    /// </summary>
    public static void RemoveAll(params string[] Namez)
    {
        foreach (string item in Namez)
        {
            Remove(item);
        }
    }
    #endregion

    #region 場景管理系列

    public static void Go(string NewSceneName)
    {
        try
        {
            //換場景之前先停掉BGM
            BGM.Play(null);
            //用loadingpage切換場景,並順便設定LoadingPage.GoSceneTarget
            LoadingPage.GoSceneTarget = NewSceneName;
            TopSystem.TheTopSystem.TransitionsSceneOut();
        }
        catch (System.Exception e)
        {
            // Any exception thrown while starting the transition is logged here and not rethrown.
            Debug.Log("[" + NewSceneName + "," + e.ToString() + "]不存在");
        }
    }


    public static void Restart()
    {
        Debug.Log("重載入場景");
        // Reloads by going through the same transition with the current level's name.
        Go(Application.loadedLevelName);
    }

    public static string Name
    {
        get
        {
            return Application.loadedLevelName;
        }
    }

    #endregion
}
