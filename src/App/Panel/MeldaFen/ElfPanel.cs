/*
 * Positions a small desktop window holding one elf figure beside a moving train panel, once per
 * frame. Show reads the frame's Moment, poses the ElfRig, then moves the window so the rig's
 * anchor lands on the elf's spot. Opacity changes only when the window could be placed.
 */
using System.Windows;

namespace MeldaFen;

internal sealed class ElfPanel : SnowballWindow
{
    private const double Wide = 44, Tall = 60, Foot = 3;

    private readonly SnowballStage _stage;
    private readonly ElfRig _rig = new();

    public ElfPanel() : this(new SnowballStage()) { }

    private ElfPanel(SnowballStage stage) : base(stage, Wide, Tall)
    {
        _stage = stage;
        stage.Root.Children.Add(_rig.Layer);
    }

    protected override bool OnDesk => true;

    public bool Show(TrainPanel.Moment pose, double tail)
    {
        double x, y, facing;
        TrainPanel.ElfPose? lead = pose.Elf;
        if (lead != null)
        {
            TrainPanel.ElfPose elf = lead.Value;
            x = elf.X;
            y = elf.Y;
            facing = elf.FacingOut ? -1 : 1;
            _rig.Show(pose.Time, elf.Walking, elf.Carrying, elf.Waving, false, elf.Hopping);
        }
        else
        {
            // With no elf pose, the elf rides at a fixed spot. While moving it bobs by up to 1.2,
            // and it waves during the first 3 of every 9 units of Time.
            double lift = pose.Moving ? Math.Sin(pose.Time * 14) * 1.2 : 0;
            x = 108;
            y = 24 + lift;
            facing = -1;
            _rig.Show(pose.Time, false, false, pose.Moving && (int)(pose.Time / 3) % 3 == 0, false, false);
        }
        _rig.Place(22, Foot, facing);
        // The rig's anchor sits at x 22 inside the window, so the window starts 22 to its left.
        // For example, tail 500, Way -1 and x 108 give a left edge of 500 - 108 - 22 = 370.
        if (!Place(new Frame(tail + pose.Way * x - 22, pose.Bottom + y - Foot, Wide, Tall), pose.Clip))
            return false;
        _stage.Root.Opacity = pose.Alpha;
        return true;
    }
}
