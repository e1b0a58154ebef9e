// Tipo de GlobalData.tactics; las tacticas se cargan como recursos newTactics/<nombre> (Globals.loadTactic).
public class Tactic
{
}
