using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace OrgDataSource
{
    /// <summary>
    /// 类型间转化的助手类
    /// </summary>
    public  class ConvertHelper<T> where T:new()//泛型约束
    {
         //new()解释一下，这是C#的泛型约束，是为了可以传递进来的参数可以使用new（缺省构造函数）就必须要有new()这个约束。

                /// <summary>
                /// 由DataTable到List
                /// </summary>  
                /// <param name="dt"></param>
                /// <returns></returns>
             public static List<T> ConvertToList(DataTable dt)
            {
               // An empty table yields an empty list, never null.
               List<T> ts = new List<T>();
               string tempName = string.Empty;

               foreach (DataRow dr in dt.Rows)
               {
                  T t =new T();  //创建T的一个实例，用来装东西
                                 //获取所有的公共属性
                  PropertyInfo[] propertys = t.GetType().GetProperties();
                   foreach (PropertyInfo pi in propertys)
                  {
                     tempName = pi.Name;//将属性名称赋值给临时变量
                     if (dt.Columns.Contains(tempName))//检查DataTable是否包含此列（列名==对象的属性名）    
                       {
                           // Read-only properties such as a computed getter are skipped even when
                           // a column matches.
                           if (!pi.CanWrite) continue;//判断此属性是否有Setter
                           object value = dr[tempName];//取出数据库的值
                           // DBNull leaves the constructor default in place; any other cell is
                           // converted to the property type first ("True" to bool, Int64 to int).
                           if (value != DBNull.Value) pi.SetValue(t, Convert.ChangeType(value, pi.PropertyType), null);//表中的该列有数据，那就把这个数据赋值到T的这个属性（列名=属性名）
                       }
                  }
                  ts.Add(t);//向对象中添加对象
               }
              return ts;
           }


 

    }
}
