/*
 * Maps resource kinds to Resources folder paths, with any unlisted kind falling back to the drone
 * icon folder, and wraps Resources.Load.
 */
using UnityEngine;

//リソースのフォルダ
public static class ResourcePath
{
    public enum RESOURCE_TYPE
    {
        IconDrone,
    }

    public static string GetPath(RESOURCE_TYPE _type)
    {
        switch (_type)
        {
            case RESOURCE_TYPE.IconDrone:
            default:
                return "Icon/Drone/";
        }
    }
}

public static class LoadResource
{
    public static T LoadAt<T>(string _path) where T : Object
    {
        return Resources.Load<T>(_path);
    }
}
