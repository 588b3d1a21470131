using UnityEngine;

//红包
public class HongBao
{
    ///红包Id
    public int id;

    ///红包名称
    public string name;

    ///红包cost值
    public int cost;

}
