/*
 * MonoBehaviour base that forwards Unity's Awake, Start, Update and FixedUpdate messages to
 * overridable my* hooks, so subclasses override those hooks instead. It also declares empty JSON
 * read and write hooks for data-holding subclasses.
 */
using UnityEngine;

public class BaseType : MonoBehaviour {

    private void Awake()
    {
        myawake();
    }

    void Start()
    {
        mystart();
    }

    void Update()
    {
        myupdate();
    }

    private void FixedUpdate()
    {
        myfixedupdate();
    }

    protected virtual void myawake()
    {

    }
    protected virtual void mystart()
    {

    }
    protected virtual void myupdate()
    {

    }
    protected virtual void myfixedupdate()
    {

    }

    /// <summary>
    /// 读取数据接口
    /// </summary>
    /// <returns></returns>
    public virtual bool readJson()
    {
        // By default there is nothing to read, so loading reports success.
        return true;
    }

    /// <summary>
    /// 解析数据的虚函数接口
    /// </summary>
    /// <param name="strData"></param>
    protected virtual void readJsonData(string strData)
    {

    }
    /// <summary>
    /// json数据写入或读取的接口
    /// </summary>
    /// <returns></returns>
    protected virtual string getJson()
    {
        return null;
    }

    /// <summary>
    /// 数据写入 -- 大部分职责类都不需要这个功能
    /// </summary>
    public virtual void WriteJson()
    {
    }

}
