/*
 * Shows the users in UserHelper.userList in a grid and lets the operator add, edit or delete them.
 * On load the form copies its owner's background, or uses a fixed green if it has no owner, and
 * then calls LoadData. LoadData rebuilds both the grid columns and a fresh DataTable on every
 * call. Each add, edit or delete calls LoadData again afterwards, so the grid follows UserHelper's
 * current list. Two constructor flags decide whether the download button, the insert button and
 * the operation column appear.
 */
using DSkin;
using DSkin.Controls;
using DSkin.DirectUI;
using DSkin.Forms;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using HandyFrame;

namespace GarlaZa.Reference
{
  public partial class UserManageForm : BaseForm
  {
    /// <summary>
    /// Set from reust; it only decides whether the download button is visible.
    /// </summary>
    private readonly bool downLoadEnabled;

    /// <summary>
    /// When false, the grid gets no operation column and the insert button is hidden, so there is
    /// no way to add, edit or delete from this form.
    /// </summary>
    private readonly bool handleEnabled;

    public UserManageForm(bool reust = true, bool handle = true)
    {
      InitializeComponent();

      this.downLoadEnabled = reust;

      this.handleEnabled = handle;
    }

    /// <summary>
    /// 初始化界面
    /// </summary>
    private void UserManageForm_Load(object sender, EventArgs e)
    {
      if (this.Owner != null)
      {
        // FromArgb(255, color) forces full alpha, so an owner with a translucent colour still
        // gives this form an opaque background.
        this.BackColor = Color.FromArgb(255, this.Owner.BackColor);

        this.BackgroundImage = this.Owner.BackgroundImage;
      }
      else
      {
        // 背景颜色
        this.BackColor = Color.FromArgb(48, 166, 106);
      }

      LoadData();
    }

    /// <summary>
    /// 加载数据
    /// </summary>
    private void LoadData()
    {
      // The columns must be cleared first because LoadData runs again after each action; without
      // this the columns would be added twice.
      this.dGridListData.Columns.Clear();

      DataTable datas = new DataTable();


      var dc = new DataColumn
      {
        DataType = typeof(string),
        ColumnName = "userID"
      };
      datas.Columns.Add(dc);
      dc = new DataColumn
      {
        DataType = typeof(string),
        ColumnName = "userPwd"
      };
      datas.Columns.Add(dc);
      dc = new DataColumn
      {
        DataType = typeof(string),
        ColumnName = "userAuthority"
      };
      datas.Columns.Add(dc);


      foreach (var item in UserHelper.userList)
      {
        DataRow row = datas.NewRow();

        row[0] = item.userID;
        // The grid shows a mask, never the stored password.
        row[1] = "******";
        // The authority is shown through GetDescription rather than as its raw value.
        row[2] = item.userAuthority.GetDescription();


        datas.Rows.Add(row);
      }

      // Each DataPropertyName must match a column name in the DataTable built above, or the column
      // stays empty.
      this.dGridListData.Columns.Add(new DSkinGridListColumn
      {
        Name = "用户名",
        DataPropertyName = "userID",
        Width = 150
      });

      this.dGridListData.Columns.Add(new DSkinGridListColumn
      {
        Name = "用户密码",
        DataPropertyName = "userPwd",
        Width = 150
      });

      this.dGridListData.Columns.Add(new DSkinGridListColumn
      {
        Name = "用户权限",
        DataPropertyName = "userAuthority",
        Width = 150
      });
      if (this.handleEnabled)
      {
        // The AcceptTask handler below only acts on the task names Edit and Delete.
        this.dGridListData.Columns.Add(new DSkinGridListColumn
        {
          Name = "操作",
          DataPropertyName = "Operation",
          Width = 150,
          CellTemplate = typeof(GridListEditDelete)
        });
      }
      
      if (datas != null)
      {
        this.dGridListData.DataSource = datas;
      }
      this.dButtonDownload.Visible = this.downLoadEnabled;
      this.dButtonInsert.Visible = this.handleEnabled;
    }

    /// <summary>
    /// 添加用户
    /// </summary>
    private void DButtonInsert_Click(object sender, EventArgs e)
    {
      using (UserInsertForm form = new UserInsertForm())
      {
        form.ShowDialog(this);

        // The grid reloads after the dialog closes, whatever the dialog result, so a newly added
        // user appears.
        LoadData();
      }
    }

    /// <summary>
    /// 下载报表
    /// </summary>
    private void DButtonDownload_Click(object sender, EventArgs e)
    {
      Cursor.Current = Cursors.WaitCursor;
      Cursor.Current = Cursors.Default;
    }

    /// <summary>
    /// 表格控制按钮选择
    /// </summary>
    private void DSkGridListData_AcceptTask(object sender, AcceptTaskEventArgs e)
    {
      switch (e.TaskName)
      {
        case "Edit":
          // e.Data is used as the user ID; if no user model is found, the dialog is skipped but
          // the grid still reloads.
          var userModel = UserHelper.GetUserModel(e.Data.ToString());
          if (userModel != null)
          {
            using (UserModifyForm form = new UserModifyForm(userModel))
            {
              form.ShowDialog(this);
            }
          }
          LoadData();
          break;
        case "Delete":
          // The user is deleted only on Yes; the grid reloads either way.
          var dialogResult = MessageBoxTips.Show("请确认是否删除产品代码为:" + e.Data + "的产品信息？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
          if (dialogResult == System.Windows.Forms.DialogResult.Yes)
          {
            UserHelper.DeleteUser(e.Data.ToString());
          }
          LoadData();
          break;
        default:
          break;
      }
    }
  }
}
