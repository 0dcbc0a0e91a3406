/*
 * Plain holder of a login's type, username, password and full name.
 */
using UnityEngine;

public class CacheUserInfoLogin
{
    public static readonly string NAME_CACHE = "userLogin";

    public string loginType;
    public string username;
    public string password;
    public string fullname;
}
