/*
 * Holds one employee's Id, name and allowed vacation days. Its data annotations tell MVC
 * scaffolding, editors and validation how to show and check each value.
 */
using System;
using System.Web;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

public class Employee
{
  private int _Id;
  private string _Name;
  private int _VacationsAllowed;

  [ScaffoldColumn(false)]
  public int Id
  {
    get { return _Id; }
    set { _Id = value; }
  }
  public string Name
  {
    get { return _Name; }
    set { _Name = value; }
  }
  /// <summary>
  /// Binding a value outside 0 to 20 makes validation fail, which the grid insert's TryUpdateModel
  /// check depends on.
  /// </summary>
  [UIHint("Integer"), Range( 0, 20), DisplayName("Vacation Days (0-20)")]
  public int VacationsAllowed
  {
    get { return _VacationsAllowed; }
    set { _VacationsAllowed = value; }
  }
}
