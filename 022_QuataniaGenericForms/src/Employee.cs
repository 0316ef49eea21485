/// <summary>
/// Keeps an id, name and salary set only in the constructor, exposes just the id, and prints all
/// three on separate lines.
/// </summary>
class Employee
{
    private int Id;
    private string Name;
    private double Salary;

    public Employee(int id, string name, double salary)
    {
        Id = id;
        Name = name;
        Salary = salary;
    }

    public int ID
    {
        get { return Id; }
    }

    public override string ToString()
    {
        return "Id:" + Id.ToString() + "\nName:" + Name + "\nSalary:" + Salary.ToString();
    }
}
