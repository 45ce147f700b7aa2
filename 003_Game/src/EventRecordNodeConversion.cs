/*
 * Plain data record pairing source and target ids with their input and output port names.
 */
namespace Game
{
  public class EventRecordNodeConversion
  {
    public int source;
    public int target;
    public string sourceInput;
    public string targetInput;
    public string sourceOutput;
    public string targetOutput;
  }
}
