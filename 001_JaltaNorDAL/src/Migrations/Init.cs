using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace JaltaNor.DAL.Migrations
{
    public partial class Init : Migration
    {
    }
}
