/*
 * Builds the server key to IP table from the Server_List data, with the default localhost entry
 * always added first.
 */
using DataProperty;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class HOST
{
    public static bool isDomain = false;
    public static Dictionary<string, string> server_list = new Dictionary<string, string>();

    public static string default_server_key = "localhost";
    public static string default_server_ip = "127.0.0.1";

    public static string current_server_key = "localhost";
    public static string current_server_ip = "127.0.0.1";
    public static int barrack_port = 8001; //8001
    public static int zone_port = 8002; //8002

    /// <summary>
    /// 서버 리스트 Load
    /// </summary>
    public static void LoadServerList()
    {
        // 일단 미리 서버 리스트를 정리..
        server_list.Clear();
        // Dictionary.Add throws on a duplicate key, so a data row keyed "localhost" or two rows
        // sharing a key stop the load partway.
        server_list.Add(default_server_key, default_server_ip);
        DataProperty.DataList serverlist_data = DataListManager.inst.GetDataList("Server_List");
        for (int i = 0; i < serverlist_data.Count; i++)
        {
            DataProperty.Data server_data = serverlist_data.GetByIndex(i);
            string server_key = server_data.GetString("key");
            string server_ip = server_data.GetString("ip");
            // Drops the first character of the stored ip value; an empty ip string makes Substring
            // throw.
            server_ip = server_ip.Substring(1);
            server_list.Add(server_key, server_ip);

        }
       
    }
}
